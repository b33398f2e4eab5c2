using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    /// <summary>Window regions for skinned controls.</summary>
    public static class SkinTools
    {
        /// <summary>Rounds all corners of the control's window by the given radius.</summary>
        public static void CreateRegion(Control control, int radius)
        {
            CreateRegion(control, new Rectangle(Point.Empty, control.Size), radius, RoundStyle.All);
        }

        /// <summary>Gives the control the region of the rounded rectangle.</summary>
        public static void CreateRegion(Control control, Rectangle rect, int radius, RoundStyle roundStyle)
        {
            using (GraphicsPath path = CreateRoundPath(rect, radius, roundStyle))
            {
                // The new region is assigned before the old one is disposed, so the control never
                // holds a disposed region.
                Region old = control.Region;
                control.Region = new Region(path);
                if (old != null)
                    old.Dispose();
            }
        }

        /// <summary>
        /// Gives the control the region of the bitmap's pixels whose alpha is at least the given
        /// value; the rest of the control is see-through.
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap, int alpha)
        {
            // An all-transparent bitmap leaves the region empty and hides the whole control. An
            // alpha of 0 or less keeps every pixel.
            Region region = new Region();
            region.MakeEmpty();
            for (int y = 0; y < bitmap.Height; y++)
            {
                int start = -1;
                // x runs up to Width inclusive, so a run that touches the right edge is still
                // closed, at x == Width.
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool inside = x < bitmap.Width && bitmap.GetPixel(x, y).A >= alpha;
                    if (inside && start < 0)
                        start = x;
                    else if (!inside && start >= 0)
                    {
                        // Each run of passing pixels becomes one rectangle one pixel high. For
                        // example, pixels 3 to 7 passing in a row give (3, y, 5, 1).
                        region.Union(new Rectangle(start, y, x - start, 1));
                        start = -1;
                    }
                }
            }
            Region old = control.Region;
            control.Region = region;
            if (old != null)
                old.Dispose();
        }

        /// <summary>The outline of a rectangle with the corners of the style rounded.</summary>
        internal static GraphicsPath CreateRoundPath(Rectangle rect, int radius, RoundStyle style)
        {
            GraphicsPath path = new GraphicsPath();
            int d = radius * 2;
            // This falls back to a plain rectangle when the corners cannot fit. For example,
            // radius 5 on an 8-wide rectangle gives d = 10, which is more than 8.
            if (radius < 1 || style == RoundStyle.None || d > rect.Width || d > rect.Height)
            {
                path.AddRectangle(rect);
                return path;
            }
            bool tl = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool tr = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool br = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom;
            bool bl = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom;
            // Corners go clockwise from the top-left. A corner that is not rounded adds a
            // zero-length line at its point, so the outline still passes through that corner.
            if (tl) path.AddArc(rect.X, rect.Y, d, d, 180, 90); else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (tr) path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90); else path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if (br) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90); else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (bl) path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90); else path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();
            return path;
        }
    }
}
