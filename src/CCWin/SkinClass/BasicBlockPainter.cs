using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinControl;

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

        /// <summary>Fills the block (a rounded rectangle) in one colour.</summary>
        public static void RenderFlatBackground(Graphics g, Rectangle rect, Color backColor, ButtonBorderType borderType, int radius, RoundStyle roundType)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (SolidBrush brush = new SolidBrush(backColor))
            using (GraphicsPath path = SkinTools.CreateRoundPath(rect, radius, roundType))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>Outlines the block (a rounded rectangle) inside its rectangle.</summary>
        public static void RenderBorder(Graphics g, Rectangle rect, Color borderColor, ButtonBorderType borderType, int radius, RoundStyle roundType)
        {
            // A pen draws right of and below its path, so the outline is taken one pixel in.
            Rectangle outline = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (outline.Width <= 0 || outline.Height <= 0)
                return;
            using (Pen pen = new Pen(borderColor))
            using (GraphicsPath path = SkinTools.CreateRoundPath(outline, radius, roundType))
            {
                g.DrawPath(pen, path);
            }
        }
    }
}
