/*
 * An owner-drawn Windows Forms tooltip paints a vertical gradient background, a border, an
 * optional system icon or custom image, a bold title and the tip text, all in configurable colors.
 * Translucency is simulated rather than done by the window itself. When Opacity is below 1, the
 * Popup handler copies the desktop pixels under the tip window into an off-screen ImageDc. The
 * Draw handler then paints that copy first and draws every fill, image and string with an alpha
 * taken from Opacity, so they blend over the copied background. The window handle comes from the
 * base ToolTip's non-public Handle property, read through reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.Win32;
using CCWin.Win32.Struct;
using CCWin.SkinClass;
using InterpolationModeGraphics = CCWin.SkinControl.InterpolationModeGraphics;

namespace CCWin
{
    /// <summary>
    /// ToolTip组件。
    /// </summary>
    [ToolboxBitmap(typeof(ToolTip))]
    public class SkinToolTip : ToolTip
    {
        /// <summary>
        /// Holds the screen copy taken by PrepareMemDc. It is replaced on each translucent popup
        /// and released in Dispose.
        /// </summary>
        private ImageDc memDc;
        private Image m_image;
        /// <summary>
        /// Kept within 0 to 1 by the Opacity setter. It becomes the alpha byte used for every color
        /// in OnOwnerDraw.
        /// </summary>
        private double _opacity = 1d;
        private Font titleFont = new Font("宋体", 9f, FontStyle.Bold);
        /// <summary>
        /// Starts at the system small-icon size. The setter caps each side at 32 pixels, and
        /// OnOwnerDraw centers the image on a 16-pixel slot.
        /// </summary>
        private Size m_imageSize = SystemInformation.SmallIconSize;
        private Color _backcolor2 = Color.FromArgb(255, 180, 105);
        private Color _titlefore = Color.Brown;
        private Color _tipfore = Color.Chocolate;

        /// <summary>
        /// 初始化SkinToolTip类的新实例。
        /// </summary>
        public SkinToolTip()
            : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 初始化SkinToolTip类的新实例。
        /// </summary>
        /// <param name="cont"></param>
        public SkinToolTip(IContainer cont)
            : base(cont)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 边框颜色。
        /// </summary>
        [DefaultValue(typeof(Color), "204, 153, 51")]
        [Category("Skin")]
        [Description("边框颜色。")]
        public Color Border
        {
            get { return _colorBorder; }
            set { if (_colorBorder != value) _colorBorder = value; }
        }
        private Color _colorBorder = Color.FromArgb(204, 153, 51);
        /// <summary>
        /// 前景色。
        /// </summary>
        [Browsable(false)]
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        /// <summary>
        /// 渐变背景色1。
        /// </summary>
        [Category("Skin")]
        [Description("渐变背景色1。")]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        /// <summary>
        /// 渐变背景色2。
        /// </summary>
        [DefaultValue(typeof(Color), "255, 180, 105")]
        [Description("渐变背景色2。")]
        [Category("Skin")]
        public Color BackColor2
        {
            get { return _backcolor2; }
            set { if (_backcolor2 != value) _backcolor2 = value; }
        }
        /// <summary>
        /// 标题字体色。
        /// </summary>
        [Description("标题字体色。")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "Brown")]
        public Color TitleFore
        {
            get { return _titlefore; }
            set { if (_titlefore != value) _titlefore = value; }
        }
        /// <summary>
        /// 提示字体色。
        /// </summary>
        [DefaultValue(typeof(Color), "Chocolate")]
        [Description("提示字体色。")]
        [Category("Skin")]
        public Color TipFore
        {
            get { return _tipfore; }
            set { if (_tipfore != value) _tipfore = value; }
        }
        /// <summary>
        /// 标题字体。
        /// </summary>
        [DefaultValue(typeof(Font), "宋体, 9pt, style=Bold")]
        private Font TitleFont
        {
            get { return titleFont; }
            set
            {
                // Only fonts that are not system fonts are disposed when they are replaced,
                // because system fonts are shared.
                if (titleFont == null)
                    throw new ArgumentNullException("titleFont");

                if (!titleFont.IsSystemFont)
                    titleFont.Dispose();
                titleFont = value;
            }
        }
        /// <summary>
        /// ICon图标模式。
        /// </summary>
        [Description("ICon图标模式。")]
        [Category("Skin")]
        public new ToolTipIcon ToolTipIcon
        {
            get { return base.ToolTipIcon; }
            set
            {
                // While a custom Image is set, the base icon stays Info whatever is assigned. This
                // keeps the icon slot and title offset in place for drawing the image.
                if (m_image == null)
                    base.ToolTipIcon = value;
                else
                    base.ToolTipIcon = ToolTipIcon.Info;
            }
        }
        /// <summary>
        /// ICon图标。
        /// </summary>
        [Category("Skin")]
        [Description("ICon图标。")]
        [DefaultValue(null)]
        public Image Image
        {
            get { return m_image; }
            set
            {
                // A non-null image turns on the icon area by setting the base icon to Info.
                // Clearing the image sets it to None, so no slot is reserved.
                if (value != null)
                    base.ToolTipIcon = ToolTipIcon.Info;
                else base.ToolTipIcon = ToolTipIcon.None;
                m_image = value;
            }
        }
        /// <summary>
        /// 图片大小。
        /// </summary>
        [DefaultValue(typeof(Size), "16, 16")]
        private Size ImageSize
        {
            get { return m_imageSize; }
            set
            {
                if (m_imageSize != value)
                {
                    m_imageSize = value;
                    // Each side is clamped on its own, so a size of 48x20 is stored as 32x20.
                    if (m_imageSize.Width > 32)
                        m_imageSize.Width = 32;
                    if (m_imageSize.Height > 32)
                        m_imageSize.Height = 32;
                }
            }
        }
        /// <summary>
        /// 透明度。
        /// </summary>
        [TypeConverter(typeof(OpacityConverter))]
        [Description("透明度。")]
        [Category("Skin")]
        [DefaultValue(1d)]
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                // Values outside 0 to 1 throw instead of being clamped.
                if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("Opacity");
                _opacity = value;
            }
        }
        /// <summary>
        /// 句柄。
        /// </summary>
        protected IntPtr Handle
        {
            get
            {
                // In the designer there is no real tip window, so a zero handle is returned.
                // PrepareMemDc and the snapshot drawing both skip their work on zero.
                if (DesignMode) return IntPtr.Zero;

                Type type = typeof(ToolTip);
                // Reads the base class's non-public Handle property with reflection to get the
                // native tip window handle.
                PropertyInfo property = type.GetProperty("Handle",
                    BindingFlags.NonPublic | BindingFlags.Instance);
                return (IntPtr)property.GetValue(this, null);
            }
        }
        /// <summary>
        /// 释放资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // With disposing true, the screen copy and a non-system title font are released. The
            // image is only unreferenced, not disposed, because the caller supplied it.
            base.Dispose(disposing);
            if (disposing)
            {
                if (memDc != null)
                {
                    memDc.Dispose();
                    memDc = null;
                }
                if (titleFont != null)
                {
                    if (!titleFont.IsSystemFont)
                        titleFont.Dispose();
                    titleFont = null;
                }
                m_image = null;
            }
        }
        /// <summary>
        /// Turns on owner drawing so OnOwnerDraw paints the whole tip. It also hooks Popup, which
        /// takes the background copy before the tip is drawn.
        /// </summary>
        void InitializeComponent()
        {
            this.OwnerDraw = true;
            this.ReshowDelay = 800;
            this.InitialDelay = 500;
            this.Draw += new DrawToolTipEventHandler(OnOwnerDraw);
            this.Popup += new PopupEventHandler(OnPopup);
        }
        /// <summary>
        /// The screen copy is refreshed only for translucent tips. Opaque tips paint over their
        /// whole area and need no background.
        /// </summary>
        void OnPopup(Object sender, PopupEventArgs e)
        {
            if (_opacity < 1d)
                PrepareMemDc();
        }

        private void OnOwnerDraw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Opacity is scaled to an alpha byte just below. For example, 0.5 gives (int)127.5 =
            // 127, and the background, border, title, text and image all get that alpha.
            Rectangle r = e.Bounds;
            // 透明度
            int opacity = (int)(_opacity * 255);
            int left = 5;
            int titleheight = 20;
            int margin = 5;
            int top = 3;

            if (Handle != IntPtr.Zero && _opacity < 1d && memDc != null)
            {
                IntPtr hdc = g.GetHdc();
                // Paint the screen snapshot taken in OnPopup first, so the translucent fills below
                // blend over what lies behind the tip. OnPopup takes none while the tip is opaque or
                // has no window yet. SourceCopy is the GDI SRCCOPY raster operation.
                NativeMethods.BitBlt(hdc, 0, 0, r.Width, r.Height, memDc.Hdc, 0, 0, (int)CopyPixelOperation.SourceCopy);
                g.ReleaseHdc(hdc);
            }

            // 背景色
            Color backColor = Color.FromArgb(opacity, BackColor);
            Color backColor2 = Color.FromArgb(opacity, BackColor2);
            Color borderColor = Color.FromArgb(opacity, Border);

            // The gradient runs top to bottom from BackColor to BackColor2 over the whole bounds.
            using (LinearGradientBrush backBrush = new LinearGradientBrush(r, backColor, backColor2, LinearGradientMode.Vertical))
            {
                g.FillRectangle(backBrush, r);
            }
            
            ControlPaint.DrawBorder(g, r, borderColor, ButtonBorderStyle.Solid);

            Rectangle imageRect = Rectangle.Empty;

            // When an icon or image is shown, the text below starts at the title height. The image
            // goes in a slot beside the title.
            if (ToolTipIcon != ToolTipIcon.None)
            {
                margin = left;
                top = titleheight;
                // With a 16x16 image at r.X = 0, the rect is (5, r.Y + 4, 16, 16). With 32x32 it
                // becomes (-3, r.Y - 4, 32, 32), because the slot is centered on the 16-pixel
                // position and the 20-pixel title band.
                imageRect = new Rectangle(r.X + left - (ImageSize.Width - 16) / 2, r.Y + (titleheight - m_imageSize.Height) / 2 + 2, m_imageSize.Width, m_imageSize.Height);

                // A custom Image takes priority. Otherwise the system icon matching ToolTipIcon is
                // turned into a temporary bitmap.
                Image img = m_image;
                bool fromIcon = false;
                if (img == null)
                {
                    Icon icon = OnGetIcon();
                    if (icon != null)
                    {
                        img = icon.ToBitmap();
                        fromIcon = true;
                    }
                }

                if (img != null)
                {
                    using (new InterpolationModeGraphics(g))
                    {
                        // Translucent tips draw the image through DrawTransparent with the same
                        // opacity. Opaque tips draw the full source image scaled into imageRect.
                        if (_opacity < 1d)
                            g.DrawTransparent(img, imageRect, (float)_opacity);
                        else
                            g.DrawImage(img, imageRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                    }
                    // Only the bitmap made here from a system icon is disposed. The caller's Image
                    // stays alive for later popups.
                    if (fromIcon)
                        img.Dispose();
                }
            }

            // This centered format is used for the title line only.
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;

            if (!string.IsNullOrEmpty(ToolTipTitle))
            {
                margin = left;
                top = titleheight;
                //'标题位置
                int titleLeft = imageRect.IsEmpty ? left : imageRect.Right + 3;
                // The title is placed after the image slot plus 3 pixels, or at x = 5 with no
                // image. It fills the rest of the width inside a 20-pixel band that starts 2
                // pixels below the top.
                Rectangle titleRect = new Rectangle(titleLeft, r.Y + 2, r.Width - titleLeft, titleheight);

                using (SolidBrush titleBrush = new SolidBrush(Color.FromArgb(opacity, TitleFore)))
                {
                    g.DrawString(ToolTipTitle, TitleFont, titleBrush, titleRect, sf);
                }
            }

            if (!string.IsNullOrEmpty(e.ToolTipText))
            {
                //'设置字体位置
                int x = imageRect.IsEmpty ? r.X + margin : imageRect.Right + 3;
                // When there is an icon or a title, the text starts 20 pixels down. Otherwise it
                // starts 3 pixels down. The width takes off the margin on both sides.
                Rectangle textRect = new Rectangle(x, r.Y + top, r.Width - margin * 2, r.Height - top);
                // The centered title format is released before the typographic format is used for
                // the body text.
                sf.Dispose();
                sf = StringFormat.GenericTypographic;

                using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(opacity, TipFore)))
                {
                    g.DrawString(e.ToolTipText, e.Font, textBrush, textRect, sf);
                }
            }
            sf.Dispose();
        }

        /// <summary>
        /// Copies the desktop area under the tip window into memDc, sized to the window rectangle.
        /// </summary>
        private void PrepareMemDc()
        {
            // A zero handle, in design mode, leaves any earlier copy in place and takes no new
            // one.
            IntPtr handle = Handle;
            if (handle == IntPtr.Zero)
                return;

            RECT rect = new RECT();
            // GetWindowRect gives screen coordinates. Size is right minus left and bottom minus
            // top, and the corner is used as the desktop source point below.
            NativeMethods.GetWindowRect(handle, ref rect);
            Size size = new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);

            if (memDc != null)
                memDc.Dispose();
            // Any earlier copy is disposed first, so only one off-screen DC is held at a time.
            memDc = new ImageDc(size.Width, size.Height);

            IntPtr desktop = NativeMethods.GetDesktopWindow();
            IntPtr hDC = NativeMethods.GetDC(desktop);
            // The desktop DC is released right after the copy. The pixels stay in memDc for
            // OnOwnerDraw to blit.
            NativeMethods.BitBlt(memDc.Hdc, 0, 0, size.Width, size.Height, hDC, rect.Left, rect.Top, (int)CopyPixelOperation.SourceCopy);
            NativeMethods.ReleaseDC(desktop, hDC);
        }

        /// <summary>
        /// Maps ToolTipIcon to the shared system icons. None and any other value give null, so no
        /// image is drawn when there is also no custom Image.
        /// </summary>
        private Icon OnGetIcon()
        {
            switch (ToolTipIcon)
            {
                case ToolTipIcon.Info: return SystemIcons.Information;
                case ToolTipIcon.Warning: return SystemIcons.Warning;
                case ToolTipIcon.Error: return SystemIcons.Error;
                default: return null;
            }
        }
    }
}
