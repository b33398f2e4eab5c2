using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace CCWin.SkinControl
{
    /// <summary>
    /// 日期下拉框
    /// </summary>
    [DefaultEvent("SelectedValueChange")]
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class SkinDateTimePicker : UserControl
    {
        #region 变量
        Bitmap icoImg = CCWin.Properties.Resources.AlDateTimePicker;
        /// <summary>
        /// 绘制的样式 1默认，2鼠标经过，3鼠标按下
        /// </summary>
        private enum PickerState { DEFAULT = 1, ENTER = 2, PRESS = 3 }
        /// <summary>
        /// 绘制的样式
        /// </summary>
        private PickerState BordStyle = PickerState.DEFAULT;
        /// <summary>
        /// 下拉框
        /// </summary>
        private SkinDropDown SkinDownList;
        /// <summary>
        /// 月历
        /// </summary>
        private SkinMonthCalendar skinMonthCalendar;
        /// <summary>
        /// 下拉样式
        /// </summary>
        private ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;
        private string[] _Items;
        private bool isShow = false;
        private Font _font = new System.Drawing.Font("微软雅黑", 9F);
        private bool _ReadOnly = false;
        private int _DropDownHeight = 180;
        private int _DropDownWidth = 120;

        #endregion
        #region 实现的事件

        /// <summary>
        /// 选中项更改
        /// </summary>
        public event SelectedValueChangeEventHandler SelectedValueChange;

        #endregion
        #region 属性
        /// <summary>
        /// 文本集合
        /// </summary>
        [Category("Skin"), Description("文本集合")]
        public string[] Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
            }
        }
        /// <summary>
        /// 文本内容
        /// </summary>
        [Category("Skin"), Description("文本内容")]
        public override string Text
        {
            // Text and text both read and write the inner text box, so the two always agree.
            get { return txContent.Text; }
            set
            {
                txContent.Text = value;
            }
        }
        /// <summary>
        /// 文本内容
        /// </summary>
        [Category("Skin"), Description("文本内容")]
        public string text
        {
            get { return txContent.Text; }
            set
            {
                txContent.Text = value;
            }
        }
        /// <summary>
        /// 控制组合框外观和功能
        /// </summary>
        [Category("Skin"), Description("控制组合框外观和功能")]
        public ComboBoxStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                // DropDown shows the editable text box at its full length; DropDownList hides it,
                // sets an arrow cursor and caps MaxLength at the current text length.
                if (dropDownStyle == ComboBoxStyle.DropDown)
                {
                    _ReadOnly = true;
                    txContent.MaxLength = 32767;
                    txContent.Visible = true;
                }
                if (dropDownStyle == ComboBoxStyle.DropDownList)
                {
                    _ReadOnly = false;
                    txContent.Cursor = System.Windows.Forms.Cursors.Arrow;
                    txContent.Visible = false;
                    // With empty text this sets MaxLength to 0.
                    txContent.MaxLength = this.Text.Length;
                }
            }
        }
        /// <summary>
        /// 设置控件中文本字体
        /// </summary>
        [Category("Skin"), Description("设置控件中文本字体")]
        public Font font
        {
            get { return _font; }
            set
            {
                if (txContent != null)
                {
                    txContent.Font = value;
                }
                this._font = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 组合框宽
        /// </summary>
        [Category("Skin"), Description("组合框宽")]
        public int DropDownWidth
        {
            get { return _DropDownWidth; }
            set { _DropDownWidth = value; }
        }
        /// <summary>
        /// 组合框高
        /// </summary>
        [Category("Skin"), Description("组合框高")]
        public int DropDownHeight
        {
            get { return _DropDownHeight; }
            set { _DropDownHeight = value; }
        }
        #endregion
        /// <summary>
        /// Item is the text box content at the moment the drop-down closed.
        /// </summary>
        public delegate void SelectedValueChangeEventHandler(object sender, string Item);
        public SkinDateTimePicker()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // A transparent back colour needs SupportsTransparentBackColor, which is set above, or
            // the assignment throws.
            this.BackColor = Color.Transparent;
            // Assigning the inherited Font here replaces the designer's font on the text box; the
            // separate font property is only applied when it is set.
            txContent.Font = this.Font;
        }
        #region 实现的方法
        /// <summary>
        /// 重绘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = this.ClientRectangle;
            System.Drawing.Graphics g;
            g = e.Graphics;
            // BordStyle picks one of three image frames (1 default, 2 hover, 3 pressed) out of the
            // three stacked in the strip; the rectangle gives the edge widths that are kept
            // unscaled while the middle stretches.
            ImageDrawRect.DrawRect(g, icoImg, r, Rectangle.FromLTRB(10, 10, 30, 10), (int)BordStyle, 3);
            base.OnPaint(e);
        }
        private void imgExpand_Click(object sender, MouseEventArgs e)
        {
            // MouseDown toggles: a second press while open closes the list and leaves the hover
            // border, because the pointer is still over the control.
            if (isShow)
            {
                isShow = false;
                SkinDropDownClose();
                BordStyle = PickerState.ENTER;
            }
            else//初始打开
            {
                isShow = true;
                SkinDropDown closed = SkinDownList;
                skinMonthCalendar = new SkinMonthCalendar(this);
                SkinDownList = new SkinDropDown(skinMonthCalendar);
                // The drop-down is placed just below the control, whatever its height.
                SkinDownList.Show(this, new Point(0, this.Height));
                // The previous drop-down (whose calendar it disposed once closed) is disposed now
                // that Mono's keyboard capture has moved on to the new one (see the README).
                if (closed != null)
                {
                    closed.Dispose();
                }
                // The Closed handler is attached after Show, and every open builds a new calendar
                // and drop-down, so each instance gets its own single handler.
                SkinDownList.Closed += new ToolStripDropDownClosedEventHandler(DropDownList_Closed);
                BordStyle = PickerState.PRESS;
            }
            Invalidate();
        }
        private void SkinTextBox_MouseEnter(object sender, EventArgs e)//鼠标经过
        {
            BordStyle = PickerState.ENTER;
            Invalidate();
        }
        /// <summary>
        /// While the list is open, leaving the control keeps the pressed border; the Closed handler
        /// resets it.
        /// </summary>
        private void SkinTextBox_Leave(object sender, EventArgs e)
        {
            if (!isShow)
            {
                BordStyle = PickerState.DEFAULT;
                Invalidate();
            }
        }
        private void SkinTextBox_MouseLeave(object sender, EventArgs e)//鼠标离开
        {
            if (!isShow)
            {
                BordStyle = PickerState.DEFAULT;
                Invalidate();
            }
        }
        private void txContent_MouseEnter(object sender, EventArgs e)
        {
        }
        private void txContent_MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// This handler runs however the list closes, including through SkinDropDownClose, so
        /// listeners are told the text box value on every close, even when it did not change.
        /// </summary>
        private void DropDownList_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            BordStyle = PickerState.DEFAULT;
            isShow = false;
            Invalidate();
            if (SelectedValueChange != null)
            {
                SelectedValueChange(this, txContent.Text);
            }
        }
        /// <summary>
        /// This method is public so the calendar or outside code can close the list; it does
        /// nothing to the list when it is missing or disposed, but it still resets the border.
        /// </summary>
        public void SkinDropDownClose()
        {
            if (SkinDownList != null && !SkinDownList.IsDisposed)
            {
                SkinDownList.Close();
            }
            BordStyle = PickerState.DEFAULT;
            Invalidate();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The image and the calendar are disposed with the control. The drop-down is disposed
        /// only with a designer container (components stays null in the code shown): under Mono
        /// the last drop-down shown stays the keyboard capture after it closes, and once it is
        /// disposed the next input in a message loop throws (see the README). Each earlier
        /// drop-down is disposed when the next one opens.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (icoImg != null)
                {
                    icoImg.Dispose();
                }
                if (skinMonthCalendar != null)
                {
                    skinMonthCalendar.Dispose();
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
                if (SkinDownList != null)
                {
                    SkinDownList.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txContent = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txContent
            // 
            this.txContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txContent.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.txContent.Location = new System.Drawing.Point(3, 3);
            this.txContent.Name = "txContent";
            this.txContent.Size = new System.Drawing.Size(88, 16);
            this.txContent.TabIndex = 2;
            this.txContent.MouseLeave += new System.EventHandler(this.txContent_MouseLeave);
            this.txContent.MouseEnter += new System.EventHandler(this.txContent_MouseEnter);
            // 
            // SkinDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txContent);
            this.Name = "SkinDateTimePicker";
            this.Size = new System.Drawing.Size(114, 22);
            this.MouseLeave += new System.EventHandler(this.SkinTextBox_MouseLeave);
            this.Leave += new System.EventHandler(this.SkinTextBox_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imgExpand_Click);
            this.MouseEnter += new System.EventHandler(this.SkinTextBox_MouseEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txContent;
    }
}
