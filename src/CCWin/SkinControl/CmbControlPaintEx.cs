/*
 * Static GDI+ drawing helpers: a check-mark polyline, an elliptical radial-gradient highlight, and
 * background-image painting that follows the WinForms ImageLayout modes. The shorter DrawGlass and
 * DrawBackgroundImage overloads fill in defaults and forward to the fullest overload. The full
 * DrawBackgroundImage asks ComputeLayoutRect where the image sits within bounds, paints clipRect
 * with the back colour, and then draws only the part of the image inside clipRect. The methods
 * keep no state between calls and dispose the brushes and pens they create.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public sealed class CmbControlPaintEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawCheckedFlag(Graphics graphics, Rectangle rect, Color color)
        {
            PointF[] points = new PointF[3];
            // The three points scale with rect. For an 18x18 rect at the origin they are (4, 7.2),
            // (7.2, 12) and (13.5, 4): a short stroke down to the bottom vertex, then a longer
            // stroke up to the right.
            points[0] = new PointF(rect.X + (rect.Width / 4.5f), rect.Y + (rect.Height / 2.5f));
            points[1] = new PointF(rect.X + (rect.Width / 2.5f), rect.Bottom - (rect.Height / 3f));
            points[2] = new PointF(rect.Right - (rect.Width / 4f), rect.Y + (rect.Height / 4.5f));
            using (Pen p = new Pen(color, 2f))
            {
                graphics.DrawLines(p, points);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawGlass(Graphics g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            // White is the default tint, so only the two alpha values shape the highlight.
            DrawGlass(g, glassRect, Color.White, alphaCenter, alphaSurround);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawGlass(Graphics g, RectangleF glassRect, Color glassColor, int alphaCenter, int alphaSurround)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(glassRect);
                using (PathGradientBrush glassBrush = new PathGradientBrush(path))
                {
                    // The colour runs from alphaCenter at the ellipse centre to alphaSurround at
                    // its edge. Color.FromArgb throws if either alpha is outside 0 to 255.
                    glassBrush.CenterColor = Color.FromArgb(alphaCenter, glassColor);
                    glassBrush.CenterPoint = new PointF(glassRect.X + (glassRect.Width / 2f), glassRect.Y + (glassRect.Height / 2f));
                    glassBrush.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, glassColor) };
                    g.FillPath(glassBrush, path);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect)
        {
            DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, Point.Empty, RightToLeft.No);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset)
        {
            DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, scrollOffset, RightToLeft.No);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // Tile ignores bounds and backColor. The texture repeats from the graphics origin,
            // shifted by scrollOffset, and covers the whole of clipRect.
            if (backgroundImageLayout == ImageLayout.Tile)
            {
                using (TextureBrush backImageBrush = new TextureBrush(backgroundImage, WrapMode.Tile))
                {
                    if (scrollOffset != Point.Empty)
                    {
                        Matrix transform = backImageBrush.Transform;
                        transform.Translate(scrollOffset.X, scrollOffset.Y);
                        backImageBrush.Transform = transform;
                    }
                    g.FillRectangle(backImageBrush, clipRect);
                }
                return;
            }
            Rectangle destRect = ComputeLayoutRect(bounds, backgroundImage, backgroundImageLayout);
            // With right-to-left and no layout, the image moves to the right edge of clipRect. For
            // example, a clip width of 200 and an image width of 50 add 150 to X.
            if (rightToLeft == RightToLeft.Yes && backgroundImageLayout == ImageLayout.None)
            {
                destRect.X += clipRect.Width - destRect.Width;
            }
            // The back colour is painted first, so any part of clipRect the image does not cover
            // shows backColor.
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, clipRect);
            }
            // When the whole placed image lies inside clipRect, the full source image is drawn
            // into destRect. The TileFlipXY wrap mode controls how pixels just outside the image
            // edge are sampled while it is scaled.
            if (clipRect.Contains(destRect))
            {
                using (ImageAttributes attr = new ImageAttributes())
                {
                    attr.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(backgroundImage, destRect, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, attr);
                }
                return;
            }
            // The clipped rectangle receives the whole image, so Stretch and Zoom rescale the
            // image into the visible area instead of cropping it.
            if (backgroundImageLayout == ImageLayout.Stretch || backgroundImageLayout == ImageLayout.Zoom)
            {
                destRect.Intersect(clipRect);
                g.DrawImage(backgroundImage, destRect);
                return;
            }
            if (backgroundImageLayout == ImageLayout.None)
            {
                // For None, the rectangle is moved by the clip origin. The source starts at the
                // image's top-left at 1:1 scale, so any overflow is cut from the right and bottom.
                destRect.Offset(clipRect.Location);
                Rectangle imageRect = destRect;
                imageRect.Intersect(clipRect);
                Rectangle srcRect = new Rectangle(Point.Empty, imageRect.Size);
                g.DrawImage(backgroundImage, imageRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel);
                return;
            }
            Rectangle visibleRect = destRect;
            visibleRect.Intersect(clipRect);
            // For the remaining layouts, the source rectangle is offset by how far the visible
            // area lies inside destRect, so the cropped part maps pixel for pixel. For example,
            // destRect (10,10,100,100) and clip (30,0,50,200) give visible (30,10,50,100) and
            // source (20,0,50,100).
            Rectangle scrollRect = new Rectangle(new Point(visibleRect.X - destRect.X, visibleRect.Y - destRect.Y), visibleRect.Size);
            g.DrawImage(backgroundImage, visibleRect, scrollRect.X, scrollRect.Y, scrollRect.Width, scrollRect.Height, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Returns where the image lands for a layout, based on clientRectangle. A null image, or a
        /// layout not handled below, returns clientRectangle unchanged.
        /// </summary>
        internal static Rectangle ComputeLayoutRect(Rectangle clientRectangle, object image, ImageLayout imageLayout)
        {
            Rectangle rectangle = clientRectangle;
            if (image != null)
            {
                Size imageSize = ((Image)image).Size;
                switch (imageLayout)
                {
                    case ImageLayout.None:
                        // The client location is kept and the size becomes the image's own size.
                        rectangle.Size = imageSize;
                        return rectangle;

                    case ImageLayout.Tile:
                    case ImageLayout.Stretch:
                        rectangle = clientRectangle;
                        return rectangle;

                    case ImageLayout.Center:
                        {
                            // The centring offsets come from the client size alone and do not
                            // include the client's X or Y. On any axis where the image is not
                            // smaller than the client, that coordinate stays at the client origin.
                            // For example, a 200x100 client with a 50x40 image gives X=75 and
                            // Y=30.
                            rectangle.Size = imageSize;
                            Size clientSize = clientRectangle.Size;
                            if (clientSize.Width > rectangle.Width)
                            {
                                rectangle.X = (clientSize.Width - rectangle.Width) / 2;
                            }
                            if (clientSize.Height > rectangle.Height)
                            {
                                rectangle.Y = (clientSize.Height - rectangle.Height) / 2;
                            }
                            return rectangle;
                        }

                    case ImageLayout.Zoom:
                        {
                            // Zoom keeps the aspect ratio by using the smaller of the two scales
                            // and rounding the other side to the nearest pixel. For example, a
                            // 200x100 client with a 100x100 image has scales of 2 and 1, which
                            // gives a 100x100 rectangle at X=50.
                            float widthScale = (float)clientRectangle.Width / imageSize.Width;
                            float heightScale = (float)clientRectangle.Height / imageSize.Height;
                            if (widthScale >= heightScale)
                            {
                                rectangle.Height = clientRectangle.Height;
                                rectangle.Width = (int)((imageSize.Width * heightScale) + 0.5);
                                // The rectangle is only centred when the client X is non-negative.
                                // Otherwise X stays at the client's X.
                                if (clientRectangle.X >= 0)
                                {
                                    rectangle.X = (clientRectangle.Width - rectangle.Width) / 2;
                                }
                                return rectangle;
                            }
                            rectangle.Width = clientRectangle.Width;
                            rectangle.Height = (int)((imageSize.Height * widthScale) + 0.5);
                            // The same rule holds vertically: centring needs a non-negative client
                            // Y, and the offset again ignores the client origin.
                            if (clientRectangle.Y >= 0)
                            {
                                rectangle.Y = (clientRectangle.Height - rectangle.Height) / 2;
                            }
                            return rectangle;
                        }
                }
            }
            return rectangle;
        }
    }
}
