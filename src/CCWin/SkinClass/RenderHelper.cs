using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    /// <summary>Painting of skinned button-like blocks and arrows.</summary>
    public static class RenderHelper
    {
        /// <summary>
        /// Fills the rounded rectangle with a gradient of the base colour (lighter at the start of
        /// the gradient), optionally with a glass highlight over its first half, and optionally
        /// outlines it in the border colour with the inner border one pixel inside.
        /// </summary>
        public static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // A gradient brush cannot be built on a zero-sized rectangle, and the border rectangle
            // below is one pixel smaller. So anything under 2x2 is left unpainted.
            if (rect.Width <= 1 || rect.Height <= 1)
                return;
            // The gradient starts from the base colour raised by 35, 24 and 9 on R, G and B, with
            // alpha unchanged. For example, (100, 150, 200) becomes (135, 174, 209), and channels
            // near 255 stop at 255.
            Color light = GetColor(baseColor, 0, 35, 24, 9);
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, light, baseColor, mode))
            using (GraphicsPath path = SkinTools.CreateRoundPath(rect, roundWidth, style))
            {
                g.FillPath(brush, path);
            }
            if (drawGlass)
            {
                // Only Vertical takes the top half. Horizontal and both diagonal modes take the
                // left half.
                Rectangle glass = mode == LinearGradientMode.Vertical
                    ? new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / 2)
                    : new Rectangle(rect.X, rect.Y, rect.Width / 2, rect.Height);
                if (glass.Width > 0 && glass.Height > 0)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(glass, Color.FromArgb(120, Color.White), Color.FromArgb(20, Color.White), mode))
                    using (GraphicsPath path = SkinTools.CreateRoundPath(glass, roundWidth, style))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }
            if (drawBorder)
            {
                // A pen outline covers width + 1 pixels, so the outline is drawn one smaller to
                // keep its right and bottom edges inside rect.
                Rectangle outer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                using (GraphicsPath path = SkinTools.CreateRoundPath(outer, roundWidth, style))
                using (Pen pen = new Pen(borderColor))
                {
                    g.DrawPath(pen, path);
                }
                // The inner border uses the same radius on a rectangle two pixels smaller. If the
                // diameter no longer fits, CreateRoundPath gives this border square corners.
                Rectangle inner = Rectangle.Inflate(outer, -1, -1);
                using (GraphicsPath path = SkinTools.CreateRoundPath(inner, roundWidth, style))
                using (Pen pen = new Pen(innerBorderColor))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>Fills a triangle pointing in the direction, centred in the rectangle.</summary>
        public static void RenderArrowInternal(Graphics g, Rectangle dropDownRect, ArrowDirection direction, Brush brush)
        {
            // The centre rounds down with integer division: a 9x9 rectangle at the origin gives
            // (4, 4).
            Point p = new Point(dropDownRect.Left + dropDownRect.Width / 2, dropDownRect.Top + dropDownRect.Height / 2);
            Point[] points;
            switch (direction)
            {
                case ArrowDirection.Left:
                    points = new Point[] { new Point(p.X + 2, p.Y - 3), new Point(p.X + 2, p.Y + 3), new Point(p.X - 1, p.Y) };
                    break;
                case ArrowDirection.Up:
                    points = new Point[] { new Point(p.X - 3, p.Y + 2), new Point(p.X + 3, p.Y + 2), new Point(p.X, p.Y - 2) };
                    break;
                case ArrowDirection.Right:
                    points = new Point[] { new Point(p.X - 2, p.Y - 3), new Point(p.X - 2, p.Y + 3), new Point(p.X + 1, p.Y) };
                    break;
                // This branch covers Down and any other value. With the centre at (5, 5) the
                // points are (2, 4), (8, 4) and (5, 7).
                default:
                    points = new Point[] { new Point(p.X - 3, p.Y - 1), new Point(p.X + 3, p.Y - 1), new Point(p.X, p.Y + 2) };
                    break;
            }
            g.FillPolygon(brush, points);
        }

        /// <summary>The colour with each channel raised by the given amounts, kept within 0..255.</summary>
        internal static Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            return Color.FromArgb(Clamp(colorBase.A + a), Clamp(colorBase.R + r), Clamp(colorBase.G + g), Clamp(colorBase.B + b));
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : (value > 255 ? 255 : value);
        }
    }
}
