/*
 * Keeps a borderless, click-through layered window that is ShadowWidth larger than a CCSkinMain on
 * every side, and paints a shadow into it. The constructor copies the main form's position, size,
 * icon and TopMost. It then subscribes to the main form's LocationChanged, SizeChanged and
 * VisibleChanged events and renders once. SetBits is the single rendering path: it resizes and
 * repositions the window, then draws into a 32-bit bitmap from the ShadowPalace image, from
 * CreateShadowImage, or from DrawShadow's gradient edges and CornerPainter's corners.
 * SetLayeredBits then pushes that bitmap to the screen through UpdateLayeredWindow. ShadowColors
 * and CornerColors are shared by DrawShadow, DrawLines and CornerPainter.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CCWin
{
    /// <summary>
    /// 主窗体的阴影窗体
    /// </summary>
    public class CCSkinForm : Form
    {
        #region 变量
        /// <summary>
        /// Every size, position, colour and mode decision in this class reads from this form.
        /// </summary>
        private CCSkinMain m_skinMain;
        /// <summary>
        /// Index 0 is the colour next to the main form and index 1 the outer colour. DrawShadow
        /// overwrites index 0 with ShadowColor at alpha 60 on each gradient render, so only index 1
        /// keeps a caller's value.
        /// </summary>
        public Color[] ShadowColors = { Color.FromArgb(60, Color.Black), Color.Transparent };    //阴影边框颜色
        /// <summary>
        /// Index 0 is overwritten by DrawShadow with ShadowColor at an alpha chosen from the shadow
        /// width; index 1 is used as set.
        /// </summary>
        public Color[] CornerColors = { Color.FromArgb(155, Color.Black), Color.Transparent };    //阴影四角颜色
        #endregion

        #region 属性
        /// <summary>
        /// 设置窗口为分层窗口
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams paras = base.CreateParams;
                // The layered style must exist when the handle is created, because SetBits runs
                // from the constructor and UpdateLayeredWindow needs a layered window.
                paras.ExStyle |= 0x00080000;//设置分层窗口为0x00080000         
                return paras;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="main"></param>
        public CCSkinForm(CCSkinMain main)
        {
            m_skinMain = main;
            // Designer defaults (TopMost true, no border) are applied first so that Init can
            // override them with the main form's values.
            InitializeComponent();
            SetStyles();
            Init();
        }
        #endregion

        #region 方法
        #region 初始化
        /// <summary>
        /// 初始化控件风格
        /// </summary>
        private void SetStyles()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// 根据主窗体初始化阴影窗体并挂接主窗体事件
        /// </summary>
        private void Init()
        {
            // The net effect copies the main form's TopMost to this window; the outer assignment
            // writes the main form's own value back to it.
            m_skinMain.TopMost = this.TopMost = m_skinMain.TopMost;
            m_skinMain.BringToFront();
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // Offset up and left by ShadowWidth and grown by twice ShadowWidth. For example, a
            // main form at (100,100) sized 400x300 with ShadowWidth 10 gives (90,90) sized
            // 420x320.
            this.Location = new Point(m_skinMain.Location.X - m_skinMain.ShadowWidth, m_skinMain.Location.Y - m_skinMain.ShadowWidth);
            this.Icon = m_skinMain.Icon;
            this.ShowIcon = m_skinMain.ShowIcon;
            this.Width = m_skinMain.Width + m_skinMain.ShadowWidth * 2;
            this.Height = m_skinMain.Height + m_skinMain.ShadowWidth * 2;
            // Moves only reposition, size changes re-render because the bitmap depends on size,
            // and visibility is mirrored.
            m_skinMain.LocationChanged += new EventHandler(Form_LocationChanged);
            m_skinMain.SizeChanged += new EventHandler(m_skinMain_SizeChanged);
            m_skinMain.VisibleChanged += new EventHandler(m_skinMain_VisibleChanged);
            // Reading Handle inside SetBits creates the window with the layered style from
            // CreateParams, before SetWindowStyle rewrites the extended style.
            SetBits();
            SetWindowStyle();
        }
        #endregion

        #region 处理窗口风格事件
        /// <summary>
        /// WS_EX_TRANSPARENT：鼠标穿透本窗体
        /// WS_EX_LAYERED：支持 UpdateLayeredWindow 函数
        /// </summary>
        private void SetWindowStyle()
        {
            CCWin.Win32.NativeMethods.GetWindowLong(this.Handle, -20);
            // -20 is GWL_EXSTYLE. The extended style is replaced outright with layered plus
            // transparent, so mouse input passes through the shadow to whatever lies beneath.
            CCWin.Win32.NativeMethods.SetWindowLong(this.Handle, -20, 0x00080000 | 0x00000020);
        }

        void Form_LocationChanged(object sender, EventArgs e)
        {
            // Only the position follows; the bitmap is left alone because it depends on size, not
            // location.
            this.Location = new Point(m_skinMain.Left - m_skinMain.ShadowWidth, m_skinMain.Top - m_skinMain.ShadowWidth);
        }

        void m_skinMain_SizeChanged(object sender, EventArgs e)
        {
            SetBits();
        }

        void m_skinMain_VisibleChanged(object sender, EventArgs e)
        {
            // When Shadow is off, this window's visibility is not touched, and SetBits draws
            // nothing in that case either.
            if (m_skinMain.Shadow)
                this.Visible = m_skinMain.Visible;
        }
        #endregion 
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Disposing right after close means this instance cannot be shown again once closed.
            this.Dispose();
        }
        #region 阴影形状
        /// <summary>
        /// 设置窗口内显示的位图。
        /// </summary>
        public void SetBits()
        {
            //判断窗口参数有效性
            if (this.IsDisposed || this.Handle == IntPtr.Zero)
                return;

            // Size and position are recomputed on every render, so a SizeChanged on the main form
            // also keeps the offset correct.
            this.Width = m_skinMain.Width + m_skinMain.ShadowWidth * 2;
            this.Height = m_skinMain.Height + m_skinMain.ShadowWidth * 2;
            this.Location = new Point(m_skinMain.Left - m_skinMain.ShadowWidth, m_skinMain.Top - m_skinMain.ShadowWidth);

            // A bitmap created this way is Format32bppArgb and starts fully transparent. When no
            // branch below draws (maximized, Shadow off, MDI child), the window shows nothing but
            // still covers the main form plus its margin.
            var bitmap = new Bitmap(Width, Height);//创建画板
            var graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            //绘制窗口阴影，最大化或MDI子窗体时不绘制
            if (m_skinMain.WindowState != FormWindowState.Maximized && m_skinMain.Shadow && !m_skinMain.IsMdiChild)
            {
                // Mode precedence: a ShadowPalace image wins over IsShadowStraight, which wins
                // over the gradient shadow.
                if (m_skinMain.ShadowPalace != null)
                {
                    Rectangle shadowRect = m_skinMain.ShadowRectangle;
                    ImageDrawRect.DrawRect(graphics, (Bitmap)m_skinMain.ShadowPalace, ClientRectangle, Rectangle.FromLTRB(shadowRect.X, shadowRect.Y, shadowRect.Width, shadowRect.Height), 1, 1);
                }
                else if (m_skinMain.IsShadowStraight)
                {
                    // This replaces the bitmap that graphics draws on, so nothing drawn through
                    // graphics after this point reaches the window; the first bitmap is disposed
                    // first, and graphics with the second one at the end.
                    bitmap.Dispose();
                    bitmap = GetShadowBitmap();
                }
                else
                {
                    DrawShadow(graphics);
                }
            }
            // Every bitmap produced above is Format32bppArgb, so this passes; it guards
            // SetLayeredBits' reliance on per-pixel alpha.
            if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat))
                throw new ApplicationException("The bitmap must have a 32 bit alpha pixel format.");

            // An opacity of 255 leaves each pixel's own alpha unscaled.
            SetLayeredBits(this, bitmap, 255);
            graphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Shows <paramref name="bitmap"/> on the layered <paramref name="window"/> with its per-pixel
        /// alpha, faded by <paramref name="opacity"/> (255: not faded), through UpdateLayeredWindow.
        /// </summary>
        internal static void SetLayeredBits(Form window, Bitmap bitmap, byte opacity)
        {
            // Both handles start at zero so the finally block can tell whether a bitmap was ever
            // selected.
            var oldBitmap = IntPtr.Zero;
            // A screen DC (GetDC on null) is the reference for the compatible memory DC that will
            // hold the bitmap.
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            var hBitmap = IntPtr.Zero;
            var memDc = NativeMethods.CreateCompatibleDC(screenDc);
            try
            {
                var screenPosition = new NativeMethods.Point(window.Left, window.Top);
                var windowSize = new NativeMethods.Size(window.Width, window.Height);
                var blend = new NativeMethods.BLENDFUNCTION();
                var sourcePosition = new NativeMethods.Point(0, 0);
                // GetHbitmap creates a new GDI bitmap that this method owns and deletes below;
                // ARGB 0 is passed as its background colour.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                oldBitmap = NativeMethods.SelectObject(memDc, hBitmap);
                // BlendOp 0 is AC_SRC_OVER and AlphaFormat 1 is AC_SRC_ALPHA, so each pixel's own
                // alpha is used. SourceConstantAlpha then scales every pixel; for example, opacity
                // 128 halves each alpha.
                blend.BlendOp = 0;
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = 1;
                blend.BlendFlags = 0;
                // Position and size are passed together with the bitmap, so one call both moves
                // the window and repaints it; the caller's Location only keeps the managed
                // properties in step.
                NativeMethods.UpdateLayeredWindow(window.Handle, screenDc, ref screenPosition, ref windowSize, memDc, ref sourcePosition, 0, ref blend, 2);//ULW_ALPHA
            }
            finally
            {
                // The original object is selected back before DeleteObject because GDI will not
                // delete a bitmap that is still selected into a DC. If GetHbitmap threw, nothing
                // was selected and this step is skipped.
                if (hBitmap != IntPtr.Zero)
                {
                    NativeMethods.SelectObject(memDc, oldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                }
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
                NativeMethods.DeleteDC(memDc);
            }
        }

        /// <summary>
        /// 绘制渐变阴影
        /// </summary>
        /// <param name="g">画板</param>
        private void DrawShadow(Graphics g)
        {
            ShadowColors[0] = Color.FromArgb(60, m_skinMain.ShadowColor);
            int shadowWidth = m_skinMain.ShadowWidth;
            int alpha;
            // Corner alpha by width: above 100 gives 180, 51–100 gives 135, 16–50 gives 140, 5–15
            // gives 155, and 4 or less gives 180. For example, ShadowWidth 10 gives 155.
            if (shadowWidth > 100) alpha = 180;
            else if (shadowWidth > 50) alpha = 135;
            else if (shadowWidth > 15) alpha = 140;
            else if (shadowWidth > 4) alpha = 155;
            else alpha = 180;
            CornerColors[0] = Color.FromArgb(alpha, m_skinMain.ShadowColor);
            // Each corner square spans ShadowWidth plus Radius, and Size is this window's size, so
            // the horizontal edge length works out to main width minus 2*Radius. For example, main
            // 400x300, ShadowWidth 10 and Radius 6 give a 420x320 form, 16x16 corners, 10x288 side
            // edges and 388x10 top and bottom edges. The edges are positive only while the main
            // form exceeds 2*Radius in each direction.
            var corSize = new Size(m_skinMain.ShadowWidth + m_skinMain.Radius, m_skinMain.ShadowWidth + m_skinMain.Radius);
            var vSize = new Size(m_skinMain.ShadowWidth, Size.Height - corSize.Height * 2);
            var hSize = new Size(Size.Width - corSize.Width * 2, m_skinMain.ShadowWidth);
            // Edges start where the corner squares end, so edges and corners do not overlap.
            DrawLines(g, corSize, vSize, hSize);
            DrawCorners(g, corSize);
        }

        /// <summary>
        /// 绘制四角阴影
        /// </summary>
        /// <param name="g">画板</param>
        /// <param name="corSize">角的大小</param>
        private void DrawCorners(Graphics g, Size corSize)
        {
            CornerPainter painter = new CornerPainter();
            painter.TargetGraphics = g;
            painter.corSize = corSize;
            painter.Owner = this;
            painter.DrawCorner(1);//左上
            painter.DrawCorner(3);//右上
            painter.DrawCorner(7);//左下
            painter.DrawCorner(9);//右下
        }

        /// <summary>
        /// 绘制四边阴影
        /// </summary>
        /// <param name="g">画板</param>
        /// <param name="corSize">角的大小</param>
        /// <param name="vSize">左右边的大小</param>
        /// <param name="hSize">上下边的大小</param>
        private void DrawLines(Graphics g, Size corSize, Size vSize, Size hSize)
        {
            // Left and right reuse corSize.Width as their top offset because corSize is square.
            var top = new Rectangle(new Point(corSize.Width, 0), hSize);
            var left = new Rectangle(new Point(0, corSize.Width), vSize);
            var right = new Rectangle(new Point(Size.Width - m_skinMain.ShadowWidth, corSize.Width), vSize);
            var bottom = new Rectangle(new Point(corSize.Width, Size.Height - m_skinMain.ShadowWidth), hSize);
            // Each gradient runs from ShadowColors[1] at the outer edge to ShadowColors[0] next to
            // the main form. Top and left list the outer colour first and right and bottom the
            // inner colour first, because these gradients always run left-to-right or
            // top-to-bottom.
            using (LinearGradientBrush topBrush = new LinearGradientBrush(top, ShadowColors[1], ShadowColors[0], LinearGradientMode.Vertical))
            using (LinearGradientBrush leftBrush = new LinearGradientBrush(left, ShadowColors[1], ShadowColors[0], LinearGradientMode.Horizontal))
            using (LinearGradientBrush rightBrush = new LinearGradientBrush(right, ShadowColors[0], ShadowColors[1], LinearGradientMode.Horizontal))
            using (LinearGradientBrush bottomBrush = new LinearGradientBrush(bottom, ShadowColors[0], ShadowColors[1], LinearGradientMode.Vertical))
            {
                g.FillRectangle(topBrush, top);
                g.FillRectangle(leftBrush, left);
                g.FillRectangle(rightBrush, right);
                g.FillRectangle(bottomBrush, bottom);
            }
        }

        /// <summary>
        /// 获得窗口形状
        /// </summary>
        /// <returns></returns>
        private Bitmap GetShadowBitmap()
        {
            // ClientRectangle covers the whole window here because the form has no border.
            return CreateShadowImage(m_skinMain.ShadowColor, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height)) as Bitmap;
        }

        /// <summary>
        /// 获取阴影窗体的图片
        /// </summary>
        /// <param name="borderColor"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        private Image CreateShadowImage(Color borderColor, Rectangle rect)
        {
            // This is a one-pixel outline just outside the main form. For example, ShadowWidth 10
            // and a 400x300 main form give (9,9) sized 401x301.
            var borderRect = new Rectangle(m_skinMain.ShadowWidth - 1, m_skinMain.ShadowWidth - 1, m_skinMain.Width + 1, m_skinMain.Height + 1);
            Bitmap map = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
            Graphics gp = Graphics.FromImage(map);
            using (Pen p = new Pen(Color.FromArgb(30, borderColor)))
            {
                // The pen is centred on the bitmap's outer edge, so roughly half its width,
                // ShadowWidth - 1 pixels, lands inside as a faint band. For example, ShadowWidth
                // 10 gives an 18-pixel pen and a 9-pixel band.
                p.Width = m_skinMain.ShadowWidth * 2 - 2;
                gp.DrawRectangle(p, rect);
            }
            using (Pen p1 = new Pen(Color.FromArgb(60, borderColor)))
            {
                gp.DrawRectangle(p1, borderRect);
            }
            gp.Flush();
            gp.Dispose();
            return map;
        }
        #endregion
        #region 释放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(259, 271);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CCSkinForm";
            this.Text = "CCSkinForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion

        #region 公共类
        /// <summary>
        /// 用于修改窗体风格
        /// </summary>
        public class CommonClass
        {
            /// <summary>
            /// 给窗体添加系统菜单和最小化风格
            /// </summary>
            /// <param name="form">要设置风格的窗体</param> 
            public static void SetTaskMenu(Form form)
            {
                // These constants belong to the normal style word. WS_SYSMENU shares its value
                // with the layered extended style used above, but the two live in different style
                // words.
                const int GWL_STYLE = (-16);
                const int WS_MINIMIZEBOX = 0x00020000;
                const int WS_SYSMENU = 0x00080000;
                // The current style is read first and ORed with the new bits, so existing bits are
                // kept.
                int style = NativeMethods.GetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE);//获取窗体风格
                NativeMethods.SetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE, style | WS_SYSMENU | WS_MINIMIZEBOX);//在原窗体风格基础上添加系统菜单和最小化风格
            }
        }
        #endregion

        #region 四角阴影
        /// <summary>
        /// 绘制阴影窗体的一个角
        /// </summary>
        private sealed class CornerPainter
        {
            /// <summary>
            /// Owner supplies ShadowWidth, Radius, CornerColors and the shadow window's size, and
            /// corSize comes from DrawShadow; all three must be set before DrawCorner.
            /// </summary>
            public CCSkinForm Owner;
            public Graphics TargetGraphics;
            public Size corSize;

            /// <summary>
            /// 绘制指定的角
            /// </summary>
            /// <param name="n">1左上，3右上，7左下，其它右下</param>
            public void DrawCorner(int n)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    int shadowWidth = Owner.m_skinMain.ShadowWidth;
                    int radius = Owner.m_skinMain.Radius;
                    // The ellipse box is twice the corner square, so a 90-degree arc of it spans
                    // exactly one corner square. The inner box is 2*Radius, centred within it.
                    Size size = new Size(corSize.Width * 2, corSize.Height * 2);
                    Size radiusSize = new Size(radius * 2, radius * 2);
                    Point location;
                    Point lineStart;
                    Point lineEnd;
                    PointF center;
                    float startAngle;
                    // GDI+ angles start at the right and run clockwise, so 180 covers top-left,
                    // 270 top-right, 90 bottom-left and 0 bottom-right.
                    switch (n)
                    {
                        case 1:
                            location = new Point(0, 0);
                            startAngle = 180f;
                            // Worked case with ShadowWidth 10 and Radius 6: corSize is 16, and the
                            // outer box (0,0,32,32) arcs from (0,16) to (16,0). The inner box
                            // (10,10,12,12) arcs from (16,10) back to (10,16), and the gradient
                            // centre is (26,26).
                            center = new PointF(size.Width - radiusSize.Width * 0.5f, size.Height - radiusSize.Height * 0.5f);
                            lineStart = new Point(corSize.Width, shadowWidth);
                            lineEnd = new Point(shadowWidth, corSize.Height);
                            break;
                        case 3:
                            location = new Point(Owner.Width - size.Width, 0);
                            startAngle = 270f;
                            center = new PointF(location.X + radiusSize.Width * 0.5f, size.Height - radiusSize.Height * 0.5f);
                            lineStart = new Point(Owner.Width - shadowWidth, corSize.Height);
                            lineEnd = new Point(Owner.Width - corSize.Width, shadowWidth);
                            break;
                        case 7:
                            location = new Point(0, Owner.Height - size.Height);
                            startAngle = 90f;
                            center = new PointF(size.Width - radiusSize.Width * 0.5f, location.Y + radiusSize.Height * 0.5f);
                            lineStart = new Point(shadowWidth, Owner.Height - corSize.Height);
                            lineEnd = new Point(corSize.Width, Owner.Height - shadowWidth);
                            break;
                        default:
                            location = new Point(Owner.Width - size.Width, Owner.Height - size.Height);
                            startAngle = 0f;
                            center = new PointF(location.X + radiusSize.Width * 0.5f, location.Y + radiusSize.Height * 0.5f);
                            lineStart = new Point(Owner.Width - corSize.Width, Owner.Height - shadowWidth);
                            lineEnd = new Point(Owner.Width - shadowWidth, Owner.Height - corSize.Height);
                            break;
                    }
                    Rectangle outerRect = new Rectangle(location, size);
                    Point innerLocation = new Point(location.X + (size.Width - radiusSize.Width) / 2, location.Y + (size.Height - radiusSize.Height) / 2);
                    Rectangle innerRect = new Rectangle(innerLocation, radiusSize);
                    path.AddArc(outerRect, startAngle, 90f);
                    // For radii of 3 or less, the inner arc is replaced by a straight line between
                    // the same two endpoints, e.g. from (corSize, ShadowWidth) to (ShadowWidth,
                    // corSize) for the top-left corner.
                    if (radius > 3)
                    {
                        path.AddArc(innerRect, startAngle + 90f, -90f);
                    }
                    else
                    {
                        path.AddLine(lineStart, lineEnd);
                    }
                    // In InterpolationColors, position 0 is the path boundary and position 1 the
                    // centre point, so the corner fades from CornerColors[1] at its outline to
                    // CornerColors[0] toward CenterPoint.
                    using (PathGradientBrush PathGradBrush = new PathGradientBrush(path))
                    {
                        Color[] colors = new Color[2];
                        float[] positions = new float[2];
                        ColorBlend cb = new ColorBlend();
                        colors[0] = Owner.CornerColors[1];
                        colors[1] = Owner.CornerColors[0];
                        positions[0] = 0f;
                        positions[1] = 1f;
                        cb.Colors = colors;
                        cb.Positions = positions;
                        PathGradBrush.InterpolationColors = cb;
                        PathGradBrush.CenterPoint = center;
                        TargetGraphics.FillPath(PathGradBrush, path);
                    }
                }
            }
        }
        #endregion
    }
}
