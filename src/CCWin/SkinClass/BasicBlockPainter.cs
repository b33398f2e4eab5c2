using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>Fills and outlines of plain rounded blocks.</summary>
    public static class BasicBlockPainter
    {
        /// <summary>Fills the rounded rectangle with a linear gradient at the given angle.</summary>
        public static void RenderLinearGradientBackground(Graphics g, Rectangle rect, Color color1, Color color2, float angle, int radius, RoundStyle roundType)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, angle))
            using (GraphicsPath path = SkinTools.CreateRoundPath(rect, radius, roundType))
            {
                g.FillPath(brush, path);
            }
        }
    }
}
