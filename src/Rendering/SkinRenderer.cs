using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace Rendering
{
    /// <summary>Painting of rounded, bordered, optionally glassy blocks.</summary>
    public static class SkinRenderer
    {
        /// <summary>
        /// Fills the rounded rectangle in the base colour. With glass, the fill runs from a lighter
        /// tint at the start of the gradient to the base colour at basePosition (a fraction of the
        /// rectangle along the mode's direction) and a white sheen covers that first part. With a
        /// border, the rectangle is outlined in the border colour and, one pixel inside, in the
        /// inner border colour.
        /// </summary>
        public static void RenderBackground(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            using (NewSmoothModeGraphics smooth = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
            {
                using (GraphicsPath path = SkinTools.CreateRoundPath(rect, radius, style))
                {
                    if (drawGlass)
                    {
                        using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))
                        {
                            ColorBlend blend = new ColorBlend();
                            blend.Colors = new Color[] { RenderHelper.GetColor(baseColor, 0, 35, 24, 9), baseColor, baseColor };
                            blend.Positions = new float[] { 0f, basePosition, 1f };
                            brush.InterpolationColors = blend;
                            g.FillPath(brush, path);
                        }

                        Rectangle glass = mode == LinearGradientMode.Horizontal
                            ? new Rectangle(rect.X, rect.Y, (int)(rect.Width * basePosition), rect.Height)
                            : new Rectangle(rect.X, rect.Y, rect.Width, (int)(rect.Height * basePosition));
                        if (glass.Width > 0 && glass.Height > 0)
                        {
                            using (GraphicsPath glassPath = SkinTools.CreateRoundPath(glass, radius, style))
                            using (LinearGradientBrush brush = new LinearGradientBrush(glass, Color.FromArgb(110, Color.White), Color.FromArgb(30, Color.White), mode))
                            {
                                g.FillPath(brush, glassPath);
                            }
                        }
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(baseColor))
                            g.FillPath(brush, path);
                    }
                }

                if (drawBorder)
                {
                    Rectangle outer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    if (outer.Width <= 0 || outer.Height <= 0)
                        return;
                    using (GraphicsPath path = SkinTools.CreateRoundPath(outer, radius, style))
                    using (Pen pen = new Pen(borderColor))
                    {
                        g.DrawPath(pen, path);
                    }
                    Rectangle inner = Rectangle.Inflate(outer, -1, -1);
                    if (inner.Width <= 0 || inner.Height <= 0)
                        return;
                    using (GraphicsPath path = SkinTools.CreateRoundPath(inner, radius, style))
                    using (Pen pen = new Pen(innerBorderColor))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }
    }
}
