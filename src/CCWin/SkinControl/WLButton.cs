using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless button that fills its bounds in its theme's colours for the current state and
    /// draws its fore path, rotated per <see cref="RotateDirection"/>, in the middle.
    /// </summary>
    public class WLButton : WLButtonBase
    {
        private WLButtonTheme theme;

        public WLButton(Control owner)
            : base(owner)
        {
            theme = new WLButtonTheme();
            BorderType = ButtonBorderType.Rectangle;
        }

        /// <summary>Whether a press that has left the button is still drawn as pressed.</summary>
        public bool PressedLeaveDrawAsPressed { get; set; }

        /// <summary>Where the fore path points.</summary>
        public ForePathRatoteDirection RotateDirection { get; set; }

        /// <summary>Gives the fore path; none is drawn when null.</summary>
        public ButtonForePathGetter ForePathGetter { get; set; }

        /// <summary>Size of the rectangle, centred in the button, the fore path is made for.</summary>
        public Size ForePathSize { get; set; }

        /// <summary>Whether the fore path is filled or outlined.</summary>
        public ForePathRenderMode HowForePathRender { get; set; }

        /// <summary>The button's outline.</summary>
        public ButtonBorderType BorderType { get; set; }

        public void SetNewTheme(WLButtonTheme theme)
        {
            this.theme = theme;
            Invalidate();
        }

        /// <summary>The state drawn: a press that left the button draws as pressed or as normal.</summary>
        private SkinButtonState DrawState
        {
            get
            {
                if (State == SkinButtonState.PressLeave)
                    return PressedLeaveDrawAsPressed ? SkinButtonState.Pressed : SkinButtonState.Normal;
                return State;
            }
        }

        private Color PickColor(Color normal, Color hover, Color pressed, Color disabled)
        {
            if (!Enabled)
                return disabled;
            switch (DrawState)
            {
                case SkinButtonState.Hover:
                    return hover;
                case SkinButtonState.Pressed:
                    return pressed;
                default:
                    return normal;
            }
        }

        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBackground(g, clipRect);
            Color back = PickColor(theme.BackColorNormal, theme.BackColorHover, theme.BackColorPressed, theme.BackColorDisabled);
            BasicBlockPainter.RenderFlatBackground(g, Bounds, back, BorderType, 0, RoundStyle.All);
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
            if (ForePathGetter == null)
                return;

            Rectangle b = Bounds;
            Size size = ForePathSize;
            Rectangle rect = new Rectangle(b.X + (b.Width - size.Width) / 2, b.Y + (b.Height - size.Height) / 2, size.Width, size.Height);
            Color fore = PickColor(theme.ForeColorNormal, theme.ForeColorHover, theme.ForeColorPressed, theme.ForeColorDisabled);

            using (GraphicsPath path = ForePathGetter(rect))
            {
                if (RotateDirection != ForePathRatoteDirection.Up)
                {
                    using (Matrix m = new Matrix())
                    {
                        // The path is turned about the button's centre, 90 degrees per step clockwise.
                        m.RotateAt(90f * (int)RotateDirection, new PointF(b.X + b.Width / 2f, b.Y + b.Height / 2f));
                        path.Transform(m);
                    }
                }
                using (NewSmoothModeGraphics smooth = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
                {
                    if (HowForePathRender == ForePathRenderMode.Fill)
                    {
                        using (SolidBrush brush = new SolidBrush(fore))
                            g.FillPath(brush, path);
                    }
                    else
                    {
                        using (Pen pen = new Pen(fore))
                            g.DrawPath(pen, path);
                    }
                }
            }
        }

        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            Color border = PickColor(theme.BorderColorNormal, theme.BorderColorHover, theme.BorderColorPressed, theme.BorderColorDisabled);
            BasicBlockPainter.RenderBorder(g, Bounds, border, BorderType, 0, RoundStyle.All);
        }
    }
}
