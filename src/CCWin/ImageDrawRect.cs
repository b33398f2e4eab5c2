using System.Drawing;

namespace CCWin
{
    /// <summary>Draws one frame of a strip of images, nine-sliced over a rectangle.</summary>
    public static class ImageDrawRect
    {
        /// <summary>
        /// Draws frame <paramref name="index"/> of the <paramref name="totalIndex"/> frames laid
        /// side by side in <paramref name="img"/> (1-based, as the callers count; 0 counts as the
        /// first). The margins in <paramref name="lr"/> (left, top, right, bottom) keep their size;
        /// the edges and middle stretch.
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle lr, int index, int totalIndex)
        {
            if (img == null || totalIndex < 1)
                return;
            int width = img.Width / totalIndex;
            int frame = index < 1 ? 0 : (index > totalIndex ? totalIndex - 1 : index - 1);
            Rectangle src = new Rectangle(frame * width, 0, width, img.Height);
            int left = lr.Left, top = lr.Top, right = lr.Width, bottom = lr.Height;
            int[] sx = { src.X, src.X + left, src.Right - right, src.Right };
            int[] sy = { src.Y, src.Y + top, src.Bottom - bottom, src.Bottom };
            int[] dx = { r.X, r.X + left, r.Right - right, r.Right };
            int[] dy = { r.Y, r.Y + top, r.Bottom - bottom, r.Bottom };
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    Rectangle s = Rectangle.FromLTRB(sx[col], sy[row], sx[col + 1], sy[row + 1]);
                    Rectangle d = Rectangle.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]);
                    if (s.Width > 0 && s.Height > 0 && d.Width > 0 && d.Height > 0)
                        g.DrawImage(img, d, s, GraphicsUnit.Pixel);
                }
            }
        }
    }
}
