/*
 * Shows a modal, skinned message box built from a MessageBoxArgs value. ShowMessageBoxDialog
 * stores the arguments, and ShowDialogInternal picks an owner window and creates the buttons. It
 * then sizes the icon and text rectangles and the form, in that order, and shows the form modally.
 * The paint handler later draws the icon and text into the rectangles computed before showing. A
 * button click, Esc via CancelButton or Enter via AcceptButton ends the dialog with that button's
 * DialogResult, and Ctrl+C copies the caption and text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using System.Runtime.CompilerServices;
namespace CCWin
{
    // 自绘消息提示框
    public class MessageBoxForm : CCSkinMain
    {
        /// <summary>
        /// Set by ShowMessageBoxDialog; every layout, paint and key method reads it through
        /// Message, so it must be assigned before the form is shown.
        /// </summary>
        private MessageBoxArgs messageArgs;
        /// <summary>
        /// Computed by SetIconRect before showing and drawn into by the paint handler; zero-sized
        /// when there is no icon.
        /// </summary>
        private System.Drawing.Rectangle iconRect;
        /// <summary>
        /// Computed by SetMessageRect, then possibly shifted by SetFormSize for centring, and
        /// finally used as the text drawing bounds.
        /// </summary>
        private System.Drawing.Rectangle messageRect;
        /// <summary>
        /// Holds the same array as skinButtons, typed as Button for the layout code in
        /// SetMessageRect and SetFormSize.
        /// </summary>
        private System.Windows.Forms.Button[] buttons;
        private CCWin.SkinControl.SkinButton[] skinButtons;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MessageBoxForm()
        {
            // Applies only the skin settings and images; size, caption, buttons and layout are set
            // later by ShowDialogInternal.
            this.InitializeComponent();
        }

        /// <summary>
        /// Lets subclasses read the arguments; this stays null until ShowMessageBoxDialog runs.
        /// </summary>
        protected MessageBoxArgs Message
        {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.messageArgs;
            }
        }
        protected System.Drawing.Rectangle MessageRect
        {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.messageRect;
            }
        }
        protected System.Drawing.Rectangle IconRect
        {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.iconRect;
            }
        }

        /// <summary>
        /// 窗体显示后触发的事件。
        /// </summary>
        /// <param name="e">事件数据。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// 显示消息对话框。
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
        {
            // The arguments must be stored first, because ShowDialogInternal and every helper it
            // calls read them through Message.
            this.messageArgs = message;
            return this.ShowDialogInternal();
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.KeyPress 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 KeyPressEventArgs。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Ctrl+C arrives as KeyChar 3. KeyPreview, set in InitializeComponent, lets the form
            // see it even while a button has focus. Marking it handled stops further processing.
            // The clipboard receives the caption, a blank line and the text, and the true argument
            // keeps the data after the application exits.
            if (e.KeyChar == 3)   // 复制快捷键
            {
                e.Handled = true;
                Clipboard.SetDataObject(string.Concat(this.Message.Caption, Environment.NewLine, Environment.NewLine, this.Message.Text), true);
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// 引发 Control.VisibleChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs.Empty。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Activating a shown form that lacks focus lets Enter, Esc and Ctrl+C reach it without
            // a click first.
            if (base.Visible)
            {
                if (!this.ContainsFocus)
                {
                    this.Activate();
                }
            }
        }

        /// <summary>
        /// 绘制内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            // The gradient is drawn first so the icon and text paint on top of it.
            Graphics g = e.Graphics;

            // 绘制渐变透明
            this.DrawAlphaPart(this, g);

            // 显示图标
            if (this.Message.Icon != null)
            {
                g.DrawIcon(this.Message.Icon, this.iconRect);
            }

            // 显示消息
            if (!string.IsNullOrEmpty(this.Message.Text))
            {
                // These flags match the ones SetMessageRect measured with, so wrapping agrees with
                // the computed rectangle; EndEllipsis trims text when its height was clamped.
                System.Windows.Forms.TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
                TextRenderer.DrawText(g, this.Message.Text, this.Font, this.messageRect, this.ForeColor, flags);
            }
        }

        /// <summary>
        /// 绘制渐变透明效果，还有一个边框线
        /// </summary>
        /// <param name="form"></param>
        /// <param name="g"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DrawAlphaPart(Form form, Graphics g)
        {
            // Height of the bottom band; the gradient covers everything above it, a line marks its
            // top edge, and a semi-opaque fill covers it.
            int alphaHeight = 35;
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, form.Width, form.Height - alphaHeight);
            using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                System.Drawing.Drawing2D.ColorBlend cb = new System.Drawing.Drawing2D.ColorBlend(3);
                Color[] colors = new Color[3];
                // Alpha rises from 0 at the top, so the title area keeps the plain background, to
                // 225 at 38% of the height and 240 at the bottom edge of the gradient.
                colors[0] = Color.FromArgb(0, Color.White);
                colors[1] = Color.FromArgb(225, Color.White);
                colors[2] = Color.FromArgb(240, Color.White);
                float[] positions = new float[3];
                positions[0] = 0;
                positions[1] = 0.38F;
                positions[2] = 1f;
                cb.Colors = colors;
                cb.Positions = positions;
                lgb.InterpolationColors = cb;

                // 绘制透明
                g.FillRectangle(lgb, rect);
            }

            // 边框线
            using (System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(255, Color.White), 0.1f))
            {
                // Drawn at y = Height − 35, the boundary between the gradient and the bottom band.
                g.DrawLine(p, new Point(0, form.Height - alphaHeight), new Point(form.Width, form.Height - alphaHeight));
            }

            // 绘制白色
            using (System.Drawing.SolidBrush b = new SolidBrush(Color.FromArgb(205, Color.White)))
            {
                // Starts one pixel below the line so the line stays visible, and fills with white
                // at alpha 205.
                g.FillRectangle(b, new Rectangle(0, form.Height - alphaHeight + 1, form.Width, form.Height - alphaHeight + 1));
            }
        }

        /// <summary>
        /// 使用指定的所有者显示模式对话框。
        /// </summary>
        /// <param name="owner">任何实现 System.Windows.Forms.IWin32Window（表示将拥有模式对话框的顶级窗口）的对象。</param>
        /// <returns>System.Windows.Forms.DialogResult 值之一。</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual DialogResult DoShowDialog(IWin32Window owner)
        {
            // ShowDialog blocks until the form closes; DialogResult then holds the value set by
            // Button_Click, CancelButton or AcceptButton. Subclasses may override how the form is
            // shown.
            base.ShowDialog(owner);
            return this.DialogResult;
        }

        /// <summary>
        /// 初始化窗体并显示模式对话框。
        /// </summary>
        /// <returns>System.Windows.Forms.DialogResult 值之一。</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DialogResult ShowDialogInternal()
        {
            // The caption becomes the window text, which SetFormSize measures to set a minimum
            // width.
            this.Text = this.Message.Caption;

            // 构造子窗体
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            // 最大化和最小化
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            // Without an explicit owner, the active form is used, but only when it belongs to the
            // calling thread (InvokeRequired false).
            IWin32Window owner = this.Message.Owner;
            if (owner == null)
            {
                Form activeForm = Form.ActiveForm;
                if (activeForm != null && !activeForm.InvokeRequired)
                {
                    owner = activeForm;
                }
            }
            if (owner != null)
            {
                // Only Control owners are checked. Owners that are not Controls are used as given.
                Control control = owner as Control;
                if (control != null)
                {
                    if (control.Visible)
                    {
                        Form form = control.FindForm();    // 获得父窗体
                        // The owner is dropped when its form is hidden, minimized, or lies fully
                        // off-screen to the left or top (Right or Bottom ≤ 0), so the box is not
                        // centred on an invisible parent.
                        if (form != null && (!form.Visible || form.WindowState == FormWindowState.Minimized || form.Right <= 0 || form.Bottom <= 0))
                        {
                            owner = null;
                        }
                    }
                    else
                    {
                        owner = null;
                    }
                }
            }

            // With no usable owner, the box gets its own taskbar entry and centres on the screen;
            // otherwise it centres on the owner and stays off the taskbar.
            if (owner == null)
            {
                this.ShowInTaskbar = true;
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
            }

            // The order matters: SetMessageRect reads iconRect and the first button's height, and
            // SetFormSize needs the button widths and both rectangles.
            this.InitializeButtons();
            this.SetIconRect();
            this.SetMessageRect();
            this.SetFormSize();

            // 保持前端显示
            Form ownerForm = owner as Form;
            // A topmost owner keeps the dialog topmost too, so it is not hidden behind its owner.
            if (ownerForm != null && ownerForm.TopMost)
            {
                this.TopMost = true;
            }

            // 显示窗体
            return this.DoShowDialog(owner);
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeButtons()
        {
            // Each button set also assigns CancelButton, which Esc triggers: it is the Cancel, No,
            // Ignore or lone OK button.
            MessageBoxButtons messageButtons = this.Message.Buttons;
            MessageBoxDefaultButton defaultButton = this.Message.DefaultButton;    // 按钮焦点位置
            // Reset so the switch always builds a fresh array for this message.
            this.skinButtons = null;
            switch (messageButtons)
            {
                case MessageBoxButtons.OKCancel:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3584, DialogResult.OK),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3562, DialogResult.Cancel)};
                        this.CancelButton = this.skinButtons[1];
                    }
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3606, DialogResult.Abort),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3592, DialogResult.Retry),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3570, DialogResult.Ignore)};
                        this.CancelButton = this.skinButtons[2];
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3600, DialogResult.Yes),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3578, DialogResult.No)};
                        this.CancelButton = this.skinButtons[1];
                    }
                    break;
                case MessageBoxButtons.YesNoCancel:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3600, DialogResult.Yes),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3578, DialogResult.No),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3562, DialogResult.Cancel)};
                        this.CancelButton = this.skinButtons[2];
                    }
                    break;
                case MessageBoxButtons.RetryCancel:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3592, DialogResult.Retry),
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3562, DialogResult.Cancel)};
                        this.CancelButton = this.skinButtons[1];
                    }
                    break;
                // Covers OK and any value not listed above, giving a single OK button.
                default:
                    {
                        this.skinButtons = new SkinButton[]{
							CreateButton((string)StringConstants.ConstantStrings.StringConstant3584, DialogResult.OK)};
                        this.CancelButton = this.skinButtons[0];
                    }
                    break;
            }

            // A default index beyond the number of buttons, such as Button3 with OKCancel, leaves
            // AcceptButton unchanged.
            if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                this.AcceptButton = this.skinButtons[0];             // Button1为默认焦点
            }
            else if (defaultButton == MessageBoxDefaultButton.Button2)
            {
                if (this.skinButtons.Length > 1)
                {
                    this.AcceptButton = this.skinButtons[1];         // Button2为默认焦点
                }
            }
            else if (defaultButton == MessageBoxDefaultButton.Button3)
            {
                if (this.skinButtons.Length > 2)
                {
                    this.AcceptButton = this.skinButtons[2];         // Button3为默认焦点
                }
            }

            // 默认焦点: the default button also takes the focus, so Enter presses it.
            this.ActiveControl = this.AcceptButton as Control;

            // The layout code works through this Button[] view; the assignment compiles because
            // SkinButton derives from Button.
            this.buttons = this.skinButtons;
        }

        /// <summary>
        /// 重载改写偏色颜色变化
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // skinButtons is still null when InitializeComponent sets BackColor, so the guard
            // skips recolouring until the buttons exist.
            if (this.skinButtons != null)
            {
                SkinButton button;
                SkinButton[] array = this.skinButtons;
                for (int i = 0; i < array.Length; i++)
                {
                    button = array[i];
                    button.BaseColor = Color.FromArgb(200, this.BorderColor);
                }
            }
        }

        /// <summary>
        /// 添加自绘按钮
        /// </summary>
        /// <param name="mText"></param>
        /// <param name="mResult"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SkinButton CreateButton(string mText, DialogResult mResult)
        {
            SkinButton skinButton = new SkinButton();
            // The fixed 60×26 size feeds SetFormSize's width total. For example, three buttons
            // total 60+12+60+12+60 = 204.
            skinButton.Size = new Size(60, 26);                 // 按钮大小为 60:26
            skinButton.UseVisualStyleBackColor = false;
            skinButton.RoundStyle = RoundStyle.None;
            skinButton.InheritColor = false;
            skinButton.BaseColor = Color.FromArgb(100, 192, 192, 255);
            skinButton.ForeColorSuit = true;
            skinButton.Text = mText;
            // The button's DialogResult is what Button_Click copies to the form.
            skinButton.DialogResult = mResult;

            //注册按钮处理事件
            skinButton.Click += new EventHandler(Button_Click);
            // Adding the button to Controls makes it visible on the form and places it under the
            // form's ownership.
            this.Controls.Add(skinButton);
            return skinButton;
        }

        /// <summary>
        /// 按钮处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, EventArgs e)
        {
            // The cast works because every sender here is a SkinButton created by CreateButton.
            Button button = (Button)sender;
            this.DialogResult = button.DialogResult;
            this.Close();
        }

        /// <summary>
        /// 设置图标矩形的大小和位置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetIconRect()
        {
            System.Windows.Forms.Padding borderPadding = this.BorderPadding;
            // The icon sits 12 pixels in from the left border padding and 12 pixels below the
            // caption.
            int iconLeft = borderPadding.Left + 12;
            int iconTop = borderPadding.Top + CaptionHeight + 12;
            if (this.Message.Icon != null)
            {
                this.iconRect = new Rectangle(iconLeft, iconTop, this.Message.Icon.Width, this.Message.Icon.Height);   // 图标位置
            }
            else
            {
                // The zero-size rectangle still supplies the Y that SetMessageRect uses as the
                // text top.
                this.iconRect = new Rectangle(iconLeft, iconTop, 0, 0);
            }
        }

        /// <summary>
        /// 设置文本消息的位置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetMessageRect()
        {
            // Text starts at the icon's top, and to its right with a 12-pixel gap when there is an
            // icon; otherwise it starts at the icon's left margin.
            int textTop = iconRect.Y;
            int textLeft;
            if (this.Message.Icon != null)
            {
                textLeft = iconRect.Right + 12;
            }
            else
            {
                textLeft = BorderPadding.Left + 12;
            }
            Rectangle workingArea = SystemInformation.WorkingArea;          // 客户区大小
            System.Drawing.Size maximumSize = this.MaximumSizeFromMaximinClientSize();
            System.Drawing.Size proposedSize = maximumSize;
            if (proposedSize.Width <= 0)
            {
                proposedSize.Width = workingArea.Width / 3 * 2;
            }
            if (proposedSize.Height <= 0)
            {
                proposedSize.Height = workingArea.Height;
            }
            proposedSize.Width = proposedSize.Width - (this.BorderPadding.Horizontal + 12 + textLeft);
            // The height is left unbounded so measurement wraps only on width; height is limited
            // separately below.
            proposedSize.Height = int.MaxValue;
            // Keeps a positive width when a narrow maximum size would leave 10 pixels or less.
            if (proposedSize.Width < 10)
            {
                proposedSize.Width = 10;
            }
            System.Windows.Forms.TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;   // 字体对齐显示样式
            System.Drawing.SizeF sizeF;
            // A 9-point font with GDI charset 134 is used for measuring only; painting uses
            // this.Font.
            using (Font font = new Font(StringResources.StringResources.JfHSIkjYvq(3614), 9f, FontStyle.Regular, GraphicsUnit.Point, 134))
                sizeF = TextRenderer.MeasureText(Message.Text, font, proposedSize, flags);

            int textWidth = (int)Math.Ceiling(sizeF.Width);

            int maxHeight = maximumSize.Height;       // 最大的文本高度
            if (maxHeight <= 0)
            {
                maxHeight = workingArea.Height;
            }
            // Subtracts the caption, text top, 12-pixel margin and button height from the
            // available height. For example, 1040 − (8 + 30 + 54 + 12 + 26) = 910; anything below
            // 10 is raised to 10.
            maxHeight = maxHeight - (this.BorderPadding.Horizontal + CaptionHeight + textTop + 12 + this.buttons[0].Height);
            if (maxHeight < 10)
            {
                maxHeight = 10;
            }

            int textHeight = (int)Math.Ceiling(sizeF.Height);
            // Taller text is clipped to maxHeight, and the EndEllipsis flag in painting marks the
            // cut.
            if (textHeight > maxHeight)
            {
                textHeight = maxHeight;
            }
            messageRect = new Rectangle(textLeft, textTop, textWidth, textHeight);  // 提示文本位置
        }

        /// <summary>
        /// 设置窗体的大小和位置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetFormSize()
        {
            // 按钮总宽度
            int buttonsWidth = 0;
            System.Windows.Forms.Button[] array = this.buttons;
            // Adds a 12-pixel gap before every button except the first.
            for (int i = 0; i < array.Length; i++)
            {
                SkinButton button = (SkinButton)array[i];
                if (buttonsWidth != 0)
                {
                    buttonsWidth += 12;
                }
                buttonsWidth += button.Width;
            }

            // 按钮的纵坐标
            int buttonTop = messageRect.Bottom + 12;
            // Buttons go 12 pixels below whichever is lower, the text or the icon.
            if (this.Message.Icon != null && iconRect.Bottom + 12 > buttonTop)
            {
                buttonTop = iconRect.Bottom + 12;
            }

            // Width grows through several floors: the minimum size (or the system minimum when 0),
            // the text's right edge plus 12, and the buttons plus 12 on each side. For example,
            // 204 + 24 = 228.
            System.Drawing.Size minimumSize = this.MinimumSizeFromMiniminClientSize();
            int formWidth = minimumSize.Width;
            if (formWidth == 0)
            {
                formWidth = SystemInformation.MinimumWindowSize.Width;
            }
            if (formWidth < messageRect.Right + 12)
            {
                formWidth = messageRect.Right + 12;
            }

            // 如果宽度小于按钮总宽度
            if (formWidth < buttonsWidth + 12 + 12)
            {
                formWidth = buttonsWidth + 12 + 12;
            }

            // 标题文本所需宽度
            Rectangle workingArea = SystemInformation.WorkingArea;
            // The caption width, plus the amount AllButtonWidth(false) returns, is capped at two
            // thirds of the working area.
            int maxWidth = workingArea.Width / 3 * 2;
            Size captionSize = TextRenderer.MeasureText(this.Text, CaptionFont, new Size(maxWidth, CaptionHeight), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            int captionWidth = Math.Min(maxWidth, captionSize.Width + this.AllButtonWidth(false));
            if (formWidth < captionWidth)
            {
                formWidth = captionWidth;
            }

            // Width adds the right border padding; Height stacks the button row, the bottom
            // padding and 3 pixels under buttonTop.
            this.Width = formWidth + BorderPadding.Right;
            this.Height = buttonTop + this.buttons[0].Height + BorderPadding.Bottom + 3;

            // 如果整体窗体过低
            if (this.Height < minimumSize.Height)
            {
                this.Height = minimumSize.Height;
                // When the minimum height stretches the form, buttonTop is recomputed so the
                // buttons stay at the bottom.
                buttonTop = this.Height - this.buttons[0].Height - BorderPadding.Bottom - 3;
            }

            // 按钮水平居中
            // DisplayRectangle is read after Width is set, so the centring uses the new client
            // width. Each button then advances by its width plus the same 12-pixel gap that was
            // used to total the widths.
            int buttonLeft = BorderPadding.Left + (this.DisplayRectangle.Width - buttonsWidth) / 2;
            for (int i = 0; i < this.buttons.Length; i++)
            {
                // Buttons sit 2 pixels below buttonTop. For example, a client width of 300 with
                // 204 pixels of buttons starts at BorderPadding.Left + 48.
                this.buttons[i].Location = new System.Drawing.Point(buttonLeft, buttonTop + 2);
                buttonLeft += this.buttons[i].Width + 12;
            }

            // Without an icon the text is centred horizontally. For example, formWidth 300 and
            // Right 200 shift it by (300 − 212) / 2 = 44. With an icon, short text is centred
            // vertically on it, so a height of 16 next to a 32-pixel icon moves down 8.
            if (this.Message.Icon == null)
            {
                // 没有图标时提示文本水平居中
                this.messageRect.Offset((formWidth - (messageRect.Right + 12)) / 2, 0);
            }
            else if (messageRect.Height < iconRect.Height)
            {
                // 提示文本较少时与图标垂直居中
                this.messageRect.Offset(0, (iconRect.Height - messageRect.Height) / 2);
            }
        }

        /// <summary>
        /// 重载初始化界面
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));
            this.SuspendLayout();

            this.InheritBack = true;                // 模板中使用上级模板的背景
            this.ShowBorder = false;                // 模板无皮肤 禁止绘制边框
            this.CanResize = false;                 // 禁止动态调整大小
            this.ShowDrawIcon = false;              // 不显示菜单图标

            this.TitleSuitColor = true;             // 标题色彩协调
            this.ClientSize = new Size(250, 158);
            this.BorderPalace = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3646));      // 窗体边框图片
            this.DropBack = false;                  //不使用原始背景
            this.BackLayout = false;
            this.Back = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3622));                // 标题栏背景
            this.BackColor = Color.FromArgb(97, 159, 215);                          // 背景颜色
            this.InheritTheme = true;                                               // 按钮禁用它们自己的主题
            this.ControlBoxOffset = new Point(0, -1);                               // 控件边框的偏移

            // 关闭按钮
            this.CloseBoxSize = new System.Drawing.Size(39, 20);
            this.CloseDownBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3264));                 // 关闭按钮按下图片
            this.CloseMouseBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3306));           // 高亮图片
            this.CloseNormlBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3350));             // 正常背景图片

            // 最大化按钮
            this.MaxSize = new System.Drawing.Size(28, 20);
            this.MaxDownBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2456));
            this.MaxMouseBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2494));
            this.MaxNormlBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2534));

            this.RestoreDownBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2606));
            this.RestoreMouseBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2652));
            this.RestoreNormlBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2700));

            // 最小化按钮
            this.MiniSize = new System.Drawing.Size(28, 20);
            this.MiniDownBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3394));
            this.MiniMouseBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3434));
            this.MiniNormlBack = (System.Drawing.Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(3476));

            this.Name = StringResources.StringResources.JfHSIkjYvq(3686);
            this.KeyPreview = true;
            this.ForeColor = Color.Black;
            this.TopMost = true;

            // 绘制内容
            this.Paint += new PaintEventHandler(MessageBoxForm_Paint);
            this.ResumeLayout(false);
        }
    }
}
