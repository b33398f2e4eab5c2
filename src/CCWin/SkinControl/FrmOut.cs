/*
 * Shows a captured bitmap in a borderless, topmost window with a one-pixel cyan frame, and lets
 * the user drag it, zoom it around the cursor with the wheel, nudge or resize it with keys, and
 * copy or save either the original bitmap or a rendering at the displayed size. The wheel handler
 * computes the window size from imageSize times scale, and SetBoundsCore clamps every resulting
 * size and sets the atMinimumSize and BorderBig flags that the wheel handler reads on its next
 * step. OnPaint draws the hint overlay while the mouse is inside or the blink flag is set, and it
 * recomputes the save hot spots that OnMouseMove and OnMouseClick test. StartBlink runs a
 * background thread that toggles blink so the overlay flashes briefly.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 复制屏幕的窗口
    /// </summary>
    public class FrmOut : Form
    {
        /// <summary>
        /// Owns the context menu and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Bitmap mainImage;   // 要显示的图片
        /// <summary>
        /// Client coordinates of the last button press; dragging subtracts them from the screen
        /// cursor so the grabbed point stays under the pointer.
        /// </summary>
        private Point mouse_offset;//存储鼠标位置
        /// <summary>
        /// Set by SetBoundsCore when the width is exactly 100 or the height exactly 30, the lower
        /// clamps.
        /// </summary>
        private bool atMinimumSize=false;//是否已达最小尺寸
        private Boolean mouse_in = false;//是否鼠标在窗口内
        private Boolean mouse_in_top = false;//是否鼠标在“保存原图”按钮上
        private Boolean mouse_in_bottom = false;//是否鼠标在“保存当前”按钮上
        /// <summary>
        /// Base size that scale multiplies; the key and size-dialog resizes rewrite it so later
        /// wheel steps keep the new shape.
        /// </summary>
        private Size imageSize;     //保存原始图像大小，可随时用于还原
        /// <summary>
        /// Changed by 0.1 per wheel step.
        /// </summary>
        private float scale = 1.0f;      //缩放系数
        private Rectangle saveOriginalRect;     //“保存原图”按钮
        private Rectangle saveCurrentRect;     //“保存当前”按钮
        /// <summary>
        /// Set by SetBoundsCore when either dimension equals the primary screen's size; while set,
        /// the window is pinned to the top-left corner.
        /// </summary>
        private bool BorderBig = false;//是否已达屏幕尺寸
        /// <summary>
        /// Toggled by the background blink thread; OnPaint shows the overlay while it is true.
        /// </summary>
        private bool blink;//闪烁状态
        /// <summary>
        /// Also decides whether the context menu is attached to the form.
        /// </summary>
        private bool mouse_in_close;//是否鼠标在右上角
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 复制当前ToolStripMenuItem;
        private ToolStripMenuItem 保存ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 保存当前ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 至顶部ToolStripMenuItem;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private ToolStripMenuItem 指定大小ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// 构造窗体
        /// </summary>
        /// <param name="bmp">要显示的图片</param>
        public FrmOut(System.Drawing.Bitmap bmp)
        {
            // Must run first so contextMenuStrip1 exists before any mouse handler attaches it.
            InitializeComponent();
            // 禁止擦除背景.
            this.SetStyle(ControlStyles.UserPaint, true);
            // 双缓冲
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // 验证控件是否重绘
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            // The form takes over the bitmap: it is disposed when the form closes, so Bmp returns
            // an unusable instance after that.
            mainImage = bmp;
            this.FormClosing += delegate { mainImage.Dispose(); };
        }

        /// <summary>
        /// 获取要处理的图片
        /// </summary>
        public Bitmap Bmp { get { return mainImage; } }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The extra 2 pixels hold the frame. The size passes through SetBoundsCore, so a 50x20
            // image gets a 100x30 window and is stretched to 98x28.
            this.Width = mainImage.Width + 2;
            this.Height = mainImage.Height + 2;
            imageSize = mainImage.Size;
            this.scale = 1f;
            // Flashes the overlay once so the hints are seen without hovering.
            StartBlink();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Closing disposes the image, so a right click over a save hot spot saves nothing.
                this.Close();
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The top-right 20x20 corner acts as a close button; OnMouseMove and OnPaint use
                // the same corner.
                if (e.X >= this.Width - 20 && e.Y <= 20)
                {
                    this.Close();
                }
            }
            // saveOriginalRect and saveCurrentRect are reassigned only while the overlay is
            // painted, so these hover flags follow the last painted positions.
            if (mouse_in_bottom == true)
            {
                SaveImageToFile(false);
            }
            if (mouse_in_top == true)
            {
                SaveImageToFile(true);
            }
            base.OnMouseClick(e);
        }


        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Toggles between maximized and normal; only the return to normal restarts the blink.
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
                return;
            }
            this.WindowState = FormWindowState.Normal;
            StartBlink();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouse_offset = e.Location;
           
                base.OnMouseDown(e);
          
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
            {
                // Uses the screen cursor instead of e.Location so the result does not depend on
                // where the window has already moved; the middle button drags too.
                Point p1 = Control.MousePosition;
                this.Location = Point.Subtract(p1, new Size(this.mouse_offset));//设置窗体的位置
            }
            if (saveOriginalRect.Contains(e.Location))
            {
                if (mouse_in_top == false)
                {
                    mouse_in_top = true;
                    this.Invalidate(mouse_in_top);//强制重绘
                }
            }
            else if (mouse_in_top == true)
            {
                mouse_in_top = false;
                this.Invalidate(mouse_in_top);//强制重绘
            }
            if (saveCurrentRect.Contains(e.Location))
            {
                if (mouse_in_bottom == false)
                {
                    mouse_in_bottom = true;
                    this.Invalidate(saveCurrentRect);//强制重绘
                }
            }
            else if (mouse_in_bottom == true)
            {
                mouse_in_bottom = false;
                this.Invalidate(saveCurrentRect);//强制重绘
            }
            if (e.X >= this.Width - 20 && e.Y <= 20)
            {
                if (mouse_in_close == false)
                {
                    mouse_in_close = true;
                    // The context menu is attached only while the cursor is over the close corner.
                    this.ContextMenuStrip = contextMenuStrip1;
                    // Repaints just the corner so the red highlight follows the hover state.
                    this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
                }
            }
            else if (mouse_in_close == true)
            {
                mouse_in_close = false;
                this.ContextMenuStrip = null;
                this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouse_in = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears the save hover flags so a later click cannot save from stale state; the next
            // paint hides the overlay unless blinking.
            mouse_in_bottom = mouse_in_top = mouse_in = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

       

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            float zoom;//缩放比例

            // Zoom only applies while the cursor is inside the window.
            if (mouse_in == false)
            {
                base.OnMouseWheel(e);
                return;
            }
            zoom = 0f;
            if (e.Delta > 0)
            {
                Rectangle wR = Screen.PrimaryScreen.Bounds;
                // Growth stops once both dimensions have reached the primary screen size.
                if (this.Width >= wR.Width && this.Height >= wR.Height) return;
                zoom = 0.1f;
            }
            else if (e.Delta < 0)
            {
                // Shrinking stops only when both dimensions are at or below their minimum.
                if (this.Width <= 100 && this.Height <= 30) return;
                zoom = -0.1f;
            }
            scale += zoom;
            // Skipped when a dimension is clamped, because the clamped size no longer matches the
            // scale the anchoring math assumes.
            if (atMinimumSize == false && BorderBig == false)
            {
                //以鼠标位置为中心缩放
                this.Left = (int)(Control.MousePosition.X - (int)(e.X / (scale - zoom)) * scale);
                this.Top = (int)(Control.MousePosition.Y - (int)(e.Y / (scale - zoom)) * scale);
            }
            // Example: imageSize.Width 400 at scale 1.1 gives 400 * 1.1 + 2 = 442.
            this.Width = (int)(imageSize.Width * scale + 2f);
            this.Height = (int)(imageSize.Height * scale + 2f);
            base.OnMouseWheel(e);
        }


        /// <summary>
        /// 在窗口上画一个图片。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (mainImage == null)
            {
                MessageBox.Show("没有可显示的图片");
                this.Close();
            }
            Graphics g = e.Graphics;
            // The image is stretched to the client area inside the frame, so the displayed size is
            // always Width-2 by Height-2.
            g.DrawImage(mainImage, 1, 1, this.Width - 2, this.Height - 2);
            g.DrawRectangle(Pens.Cyan, 0, 0, Width - 1, Height - 1);
            if (mouse_in == true || blink == true)
            {
                SolidBrush sb = new SolidBrush(Color.FromArgb(150, 0, 0, 0));
                StringFormat sf = null;
                try
                {
                    g.FillRectangle(sb, 1, 1, this.Width - 2, this.Height - 2);
                    sb.Color = Color.FromArgb(150, 0, 255, 255);
                    sf = new StringFormat();
                    //绘制信息
                    StringBuilder text = new StringBuilder();
                    text.Append("正在复制(");
                    text.Append(mainImage.Width);
                    text.Append("*");
                    text.Append(mainImage.Height);
                    text.Append(")—比例");
                    // Displayed width over original width, two decimals; for example (442 - 2) /
                    // 400 gives 1.10. The second line shows the height ratio the same way.
                    text.Append(((double)(this.Width - 2) / mainImage.Width).ToString("0.00"));
                    text.Append("\n大小(");
                    text.Append(this.Width - 2);
                    text.Append("*");
                    text.Append(this.Height - 2);
                    text.Append(")—比例");
                    text.Append(((double)(this.Height - 2) / mainImage.Height).ToString("0.00"));
                    text.Append(";");
                    sf.SetTabStops(0f, new float[] { 60f, 60f });
                    // The measurement is limited to the form's width, so the text wraps instead of
                    // running past the window.
                    Rectangle fRect = new Rectangle(new Point(1, 1), g.MeasureString(text.ToString(), this.Font, this.Width, sf).ToSize());
                    fRect.Inflate(1, 1);
                    //绘制背景
                    g.FillRectangle(sb, fRect);
                    g.DrawString(text.ToString(), this.Font, Brushes.Wheat, fRect, sf);
                    //绘制底部提示
                    fRect = new Rectangle(0, this.Height - 2 * this.Font.Height - 1, this.Width, this.Font.Height * 2);
                    sf.Alignment = StringAlignment.Far;
                    g.FillRectangle(sb, fRect);
                    g.DrawString("滚轮缩放\n右键关闭", this.Font, Brushes.Wheat, fRect, sf);
                    // The save labels start at x 12, just right of the 10-pixel-wide hot spots
                    // drawn below.
                    g.DrawString("保存原图\n保存当前", this.Font, Brushes.Wheat, fRect.X + 12, fRect.Y);
                    //绘制关闭按钮
                    g.FillRectangle(sb, Width - 21, 1, 20, 20);
                    if (mouse_in_close == true)
                    {
                        g.FillRectangle(Brushes.Red, this.Width - 20, 1, 19, 19);
                    }
                    //绘制保存按钮
                    sb.Color = mouse_in_top == true ? Color.Red : Color.Wheat;
                    // The hot spots are reassigned on every overlay paint, aligned with the first
                    // and second label lines; a red fill marks the one under the cursor.
                    saveOriginalRect = new Rectangle(2, fRect.Y + 2, 10, this.Font.Height - 3);
                    g.FillRectangle(sb, saveOriginalRect);
                    sb.Color = mouse_in_bottom == true ? Color.Red : Color.Wheat;
                    saveCurrentRect = new Rectangle(2, fRect.Y + this.Font.Height + 1, 10, this.Font.Height - 2);
                    g.FillRectangle(sb, saveCurrentRect);
                }
                finally
                {
                    if (sb != null) sb.Dispose();
                    if (sf != null) sf.Dispose();
                }
            }
            base.OnPaint(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            int value;
            switch (e.KeyChar)
            {
                // w, s, a and d move the window by one pixel.
                case 'w':
                    this.Top--;
                    break;
                case 's':
                    this.Top++;
                    break;
                case 'a':
                    this.Left--;
                    break;
                case 'd':
                    this.Left++;
                    break;
                case 't':
                    // t, g, f and h change a dimension by one pixel and derive imageSize by
                    // dividing by scale. Example: Height 302 at scale 1.5, key g gives 303 and
                    // imageSize.Height (303 - 2) / 1.5 = 200 after truncation.
                    value = this.Height - 1;
                    this.Height = value;
                    imageSize.Height = (int)((value - 2) / scale);
                    break;
                case 'g':
                    value = this.Height + 1;
                    this.Height = value;
                    imageSize.Height = (int)((value - 2) / scale);
                    break;
                case 'f':
                    value = this.Width - 1;
                    this.Width = value;
                    imageSize.Width = (int)((value - 2) / scale);
                    break;
                case 'h':
                    value = this.Width + 1;
                    this.Width = value;
                    imageSize.Width = (int)((value - 2) / scale);
                    break;
                default:
                    break;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// 重载方法，用来设置窗口大小的。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="specified"></param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {


            int w, h;
            Rectangle rect1;
       
            // Every change to size or location passes here, including those from the wheel, keys,
            // OnLoad and the size dialog.
            rect1 = Screen.PrimaryScreen.Bounds;
            w = rect1.Width;
            h = rect1.Height;
            // The width is clamped to 100 through the primary screen width, and the height to 30
            // through the primary screen height.
            if (width < 100)
            {
                width = 100;
            }
            if (width > w)
            {
                width = w;
            }
            if (height < 30)
            {
                height = 30;
            }
            if (height > h)
            {
                height = h;
            }
            // Both flags are read by OnMouseWheel on its next step.
            atMinimumSize = width == 100 || height == 30;
            this.BorderBig = width == w || height == h;
            if (BorderBig)
            {
                // At full screen size the window is moved to the top-left corner of the screen.
                y = x = 0;
            }
            
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu and wires each item to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOut));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制当前ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存当前ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.指定大小ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.至顶部ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制ToolStripMenuItem,
            this.复制当前ToolStripMenuItem,
            this.toolStripSeparator1,
            this.保存ToolStripMenuItem,
            this.保存当前ToolStripMenuItem,
            this.toolStripSeparator2,
            this.指定大小ToolStripMenuItem,
            this.toolStripSeparator3,
            this.至顶部ToolStripMenuItem,
            this.关闭ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(185, 198);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 复制当前ToolStripMenuItem
            // 
            this.复制当前ToolStripMenuItem.Name = "复制当前ToolStripMenuItem";
            this.复制当前ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.复制当前ToolStripMenuItem.Text = "复制当前大小";
            this.复制当前ToolStripMenuItem.Click += new System.EventHandler(this.复制当前ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.保存ToolStripMenuItem.Text = "保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 保存当前ToolStripMenuItem
            // 
            this.保存当前ToolStripMenuItem.Name = "保存当前ToolStripMenuItem";
            this.保存当前ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.保存当前ToolStripMenuItem.Text = "保存当前大小";
            this.保存当前ToolStripMenuItem.Click += new System.EventHandler(this.保存当前ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
            // 
            // 指定大小ToolStripMenuItem
            // 
            this.指定大小ToolStripMenuItem.Name = "指定大小ToolStripMenuItem";
            this.指定大小ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.指定大小ToolStripMenuItem.Text = "指定大小";
            this.指定大小ToolStripMenuItem.Click += new System.EventHandler(this.指定大小ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // 至顶部ToolStripMenuItem
            // 
            this.至顶部ToolStripMenuItem.Name = "至顶部ToolStripMenuItem";
            this.至顶部ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.至顶部ToolStripMenuItem.Text = "至顶部";
            this.至顶部ToolStripMenuItem.Click += new System.EventHandler(this.至顶部ToolStripMenuItem_Click);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // FrmOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 268);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOut";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region 设置

        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // true means the original bitmap; false means the displayed size.
            SaveImageToFile(true);
        }
        private void 保存当前ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveImageToFile(false);
        }
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard(true);
        }

        private void 复制当前ToolStripMenuItem_Click(object sender, EventArgs e)
        {
              CopyToClipboard(false);
        }

        private void 指定大小ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog starts with the current displayed size, without the frame.
            FrmSize fs = new FrmSize(new System.Drawing.Size(this.Width - 2, this.Height - 2));
            if (fs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The 2 pixels for the frame are added back, and SetBoundsCore clamps the result
                // before imageSize is derived from the actual size.
                this.Width = fs.ImageSize.Width+2;
                this.Height = fs.ImageSize.Height+2;
                imageSize.Width = (int)((this.Width - 2) / scale);
                imageSize.Height = (int)((this.Height - 2) / scale);
            }
            fs.Dispose();
        }
        private void 至顶部ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("是否至顶");
        }
        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        #region 启动，启动函数
        private void StartBlink()
        {
            Thread blinkThread;
            // Each call starts a new thread; IsBackground keeps it from holding the process open
            // after the form closes.
            blinkThread = new Thread(this.BlinkOverlay);
            blinkThread.IsBackground = true;
            blinkThread.Start();
        }
        #endregion
        #region 处理图片数据
        /// <summary>
        /// 复制图片到剪贴板[original:原始大小，否则为当前显示大小]
        /// </summary>
        /// <param name="original"></param>
        private void CopyToClipboard(bool original)
        {
            Bitmap m_Image;
            if (original)
            {
                // The original is placed on the clipboard directly, with no copy made here.
                Clipboard.SetImage(mainImage);
                return;
            }
            // The displayed-size copy is rendered into a 24-bit bitmap of the client area and
            // disposed once it has been handed to the clipboard.
            m_Image = new Bitmap(this.Width - 2, this.Height-2, PixelFormat.Format24bppRgb);
            try
            {
                using (Graphics gr = Graphics.FromImage(m_Image))
                {
                    gr.DrawImage(mainImage, 0, 0, m_Image.Width, m_Image.Height);
                    Clipboard.SetImage(m_Image);
                }
            }
            finally
            {
                if (m_Image != null)
                {
                    m_Image.Dispose();
                }
            }
        }
        /// <summary>
        /// 保存图片[original:原始大小，否则为当前显示大小].
        /// </summary>
        private void SaveImageToFile(bool original)
        {

            // The filter's three entries map by position to BMP, JPEG and GIF in the switch below.
            SaveFileDialog saveDlg = new SaveFileDialog();
            Bitmap m_Image;
            saveDlg.Filter = "*.bmp|*.bmp|*.jpg|*.jpg|*.gif|*.gif";
            // JPEG is selected by default.
            saveDlg.FilterIndex = 2;
            // The default name is a fixed prefix plus the local date and time.
            saveDlg.FileName = "SelectPic" + GetTimeStamp();
            if (saveDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (original)
            {
                // A clone is saved so that disposing it in finally leaves mainImage usable.
                m_Image = mainImage.Clone() as Bitmap;
            }
            else
            {
               // The current-size version is drawn scaled into a fresh 24-bit bitmap of the
               // displayed size.
               m_Image = new Bitmap(this.Width - 2, this.Height-2, PixelFormat.Format24bppRgb);           
            }
            try
            {

                if (!original)
                {
                    using (Graphics gr = Graphics.FromImage(m_Image))
                    {
                        gr.DrawImage(mainImage, 0, 0, this.Width - 2, this.Height - 2);
                    }
                }

                // The format follows the chosen filter index, not the extension typed into the
                // file name.
                switch (saveDlg.FilterIndex)
                {
                    case 1:
                        m_Image.Save(saveDlg.FileName, ImageFormat.Bmp);
                        break;
                    case 2:
                        m_Image.Save(saveDlg.FileName, ImageFormat.Jpeg);
                        break;
                    case 3:
                        m_Image.Save(saveDlg.FileName, ImageFormat.Gif);
                        break;
                }

            }
            finally
            {
                if (m_Image != null)
                {
                    m_Image.Dispose();
                }
            }

        }

        /// <summary>
        /// 生成以当前日期时间组成的文件名.
        /// </summary>
        private string GetTimeStamp()
        {
            DateTime now = DateTime.Now;
            // Only slashes and colons are removed from the culture-formatted date and time, so
            // other separators that a culture uses stay in the name.
            return now.Date.ToShortDateString().Replace("/", "") + "_" + now.ToLongTimeString().Replace(":", "");
        }

        #endregion
        private void BlinkOverlay()
        {
            int i=0;
            // Four toggles 250 ms apart show the overlay twice over about one second, and the even
            // count returns blink to its starting value.
            while (i < 4)
            {
                blink = !blink;
                this.Invalidate();//强制重绘
                System.Threading.Thread.Sleep(250);
                i++;
            }
        }
    }

   
}
