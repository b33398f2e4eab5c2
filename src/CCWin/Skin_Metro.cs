/*
 * Sets up a flat-styled skinned form. The constructor applies fixed caption, shadow, padding and
 * control-box settings and button images. Painting then draws a one-pixel inner border and a
 * filled inner background below the caption band, and hands over to the base skin painting. Both
 * colour properties are read on every paint, and changing either one repaints the form.
 */
namespace CCWin
{
    using CCWin.SkinClass;
    using CCWin.SkinControl;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Windows.Forms;

    public class Skin_Metro : CCSkinMain
    {
        /// <summary>
        /// White at alpha 100 of 255. The property's DefaultValue attribute must match this initial
        /// value, or the designer treats the default as changed.
        /// </summary>
        private Color internalBorderColor = Color.FromArgb(100, 255, 255, 255);
        private Color internalBackColor = Color.FromArgb(240, 240, 240);
        private System.ComponentModel.IContainer components;

        public Skin_Metro()
        {
            this.InitializeComponent();
        }

        [Category("Metro"), Description("内部边框颜色"), DefaultValue(typeof(Color), "100, 255, 255, 255")]
        public Color InternalBorderColor
        {
            get
            {
                return this.internalBorderColor;
            }
            set
            {
                // Equal values are ignored, so setting the same colour causes no repaint.
                if (this.internalBorderColor != value)
                {
                    this.internalBorderColor = value;
                    base.Invalidate();
                }
            }
        }

        [Description("内部背景颜色"), Category("Metro"), DefaultValue(typeof(Color), "240, 240, 240")]
        public Color InternalBackColor
        {
            get
            {
                return this.internalBackColor;
            }
            set
            {
                if (this.internalBackColor != value)
                {
                    this.internalBackColor = value;
                    base.Invalidate();
                }
            }
        }

        public override void SkinPaint(Graphics g, CCSkinMain f)
        {
            g.SmoothingMode = SmoothingMode.Default;
            // Inner border and background are drawn only for a non-MDI form or when MdiBorderStyle
            // is None.
            if (!f.IsMdiContainer || (this.MdiBorderStyle == BorderStyle.None))
            {
                using (Pen pen = new Pen(this.InternalBorderColor, 1f))
                {
                    // For a 300×200 form, the border spans x 7 to 292 and y 29 to 192, with width
                    // 285 and height 163. The fill below covers x 8 to 291 and y 30 to 191, so it
                    // sits just inside the border without overlapping it.
                    g.DrawRectangle(pen, 7, 29, (f.Width - 0x10) + 1, ((f.Height - 30) - 8) + 1);
                }
                using (Brush brush = new SolidBrush(this.InternalBackColor))
                {
                    g.FillRectangle(brush, 8, 30, f.Width - 0x10, (f.Height - 30) - 8);
                }
            }
            // This call runs last, so anything the base draws lands over the inner fill.
            base.SkinPaint(g, f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The settings are wrapped in SuspendLayout and ResumeLayout(false), so no layout pass
        /// runs while they change, and none is forced at the end.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0x8b, 0x8f, 0xc2);
            base.Name = StringResources.StringResources.JfHSIkjYvq(0xdd2);
            base.CaptionFont = new Font(StringResources.StringResources.JfHSIkjYvq(0x1b6), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.CaptionHeight = 0x1a;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            base.ControlBoxOffset = new Point(6, 1);
            base.ControlBoxSpace = 1;
            base.EffectCaption = TitleType.Title;
            base.Padding = new Padding(4, 0, 4, 4);
            this.RoundStyle = RoundStyle.None;
            base.ShadowColor = Color.FromArgb(0x8b, 0x8f, 0xc2);
            base.ShadowWidth = 2;
            base.TitleCenter = true;
            base.ClientSize = new Size(0x124, 0x107);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.CloseBoxSize = new Size(0x2d, 0x14);
            this.MaxSize = new Size(0x19, 0x14);
            this.MiniSize = new Size(0x1a, 20);
            this.CloseMouseBack = CCWin.Properties.Resources.PSxcx2wFgV();
            this.CloseNormlBack = CCWin.Properties.Resources.umFcfHSyLa();
            this.MaxDownBack = CCWin.Properties.Resources.vVVrnyPGMo();
            this.MaxMouseBack = CCWin.Properties.Resources.uZWrxeBZ3W();
            this.MaxNormlBack = CCWin.Properties.Resources.Wt4rfiOJ1E();
            this.MiniDownBack = CCWin.Properties.Resources.BXorR3fER2();
            this.MiniMouseBack = CCWin.Properties.Resources.eCnrij7t0x();
            this.MiniNormlBack = CCWin.Properties.Resources.PwVr1vSFij();
            this.RestoreDownBack = CCWin.Properties.Resources.rckXB7cJa1();
            this.RestoreMouseBack = CCWin.Properties.Resources.BoYXRa9bVt();
            this.RestoreNormlBack = CCWin.Properties.Resources.zWlXisDUOK();
            this.ShowSystemMenu = true;
            this.CloseDownBack = CCWin.Properties.Resources.lD9cnecJOF();
            base.ICoOffset = new Point(3, 0);
            base.ResumeLayout(false);
        }
    }
}
