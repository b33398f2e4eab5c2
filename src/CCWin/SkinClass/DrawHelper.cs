using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin.SkinClass
{
    /// <summary>Drawing of background pictures.</summary>
    public static class DrawHelper
    {
        /// <summary>
        /// Draws the picture over the rectangle: stretched to fill it when
        /// <paramref name="method"/> is true, else at its own size from the rectangle's corner.
        /// </summary>
        public static void RendererBackground(Graphics g, Rectangle rect, Image backImg, bool method)
        {
            if (backImg == null)
                return;
            if (method)
                g.DrawImage(backImg, rect, 0, 0, backImg.Width, backImg.Height, GraphicsUnit.Pixel);
            else
                g.DrawImage(backImg, rect.X, rect.Y, backImg.Width, backImg.Height);
        }

        /// <summary>Draws the image into the rectangle with every pixel's alpha scaled by the opacity.</summary>
        public static void DrawTransparent(this Graphics g, Image img, Rectangle rect, float opacity)
        {
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = opacity;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(img, rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
