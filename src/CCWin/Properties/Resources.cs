// The library's images. Its picture files are not part of this project, so each image is a
// blank, transparent placeholder of a size that suits where it is drawn; the colour palette
// that ColorBoxControl samples is generated.
using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// Every member hands out a new bitmap on each call or get, so two reads never share an
    /// instance, and the caller owns and should dispose what it receives.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A new 32bpp ARGB bitmap starts with every pixel zero, which is what makes these
        /// placeholders fully transparent.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        internal static Bitmap BXorR3fER2()
        {
            return Blank(24, 24);
        }

        internal static Bitmap BoYXRa9bVt()
        {
            return Blank(24, 24);
        }

        internal static Bitmap C1PW2DV3OX()
        {
            return Blank(24, 24);
        }

        internal static Bitmap C7ccZTxp7T()
        {
            return Blank(24, 24);
        }

        internal static Bitmap GUZWmISthc()
        {
            return Blank(24, 24);
        }

        internal static Bitmap IWiWvuwLk9()
        {
            return Blank(24, 24);
        }

        internal static Bitmap PSxcx2wFgV()
        {
            return Blank(24, 24);
        }

        internal static Bitmap PwVr1vSFij()
        {
            return Blank(24, 24);
        }

        internal static Bitmap UkQc9uatKZ()
        {
            return Blank(24, 24);
        }

        internal static Bitmap Wt4rfiOJ1E()
        {
            return Blank(24, 24);
        }

        internal static Bitmap cnPWMdkrjU()
        {
            return Blank(24, 24);
        }

        internal static Bitmap eCnrij7t0x()
        {
            return Blank(24, 24);
        }

        internal static Bitmap lD9cnecJOF()
        {
            return Blank(24, 24);
        }

        internal static Bitmap mBvcIDwGty()
        {
            return Blank(24, 24);
        }

        internal static Bitmap rckXB7cJa1()
        {
            return Blank(24, 24);
        }

        internal static Bitmap uZWrxeBZ3W()
        {
            return Blank(24, 24);
        }

        internal static Bitmap umFcfHSyLa()
        {
            return Blank(24, 24);
        }

        internal static Bitmap vVVrnyPGMo()
        {
            return Blank(24, 24);
        }

        internal static Bitmap zWlXisDUOK()
        {
            return Blank(24, 24);
        }

        /// <summary>
        /// This placeholder is 144x24, not the 24x24 used for the icons.
        /// </summary>
        internal static Bitmap AlDateTimePicker
        {
            get { return Blank(144, 24); }
        }

        internal static Bitmap BottomLeftAnchorImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap BottomRightAnchorImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap CenterAnchorImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap CloseImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap CloseImage2
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap CopyImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap PencilImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap PinImage
        {
            get { return Blank(24, 24); }
        }

        /// <summary>
        /// 1x17 matches the two separator picture boxes on the capture form. They use AutoSize, so
        /// a different size here would resize them.
        /// </summary>
        internal static Bitmap SeparatorImage
        {
            get { return Blank(1, 17); }
        }

        internal static Bitmap ToolbarImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap TopLeftAnchorImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap TopRightAnchorImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap UndoImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap ZoomImage
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap ad4
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap ad5
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap ad6
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap ade
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adf
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adg
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adh
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adi
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adj
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adk
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adl
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap adm
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap btn_close
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap frame
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap frame_mouse
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap left
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap normalbg
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap right
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap year_left
        {
            get { return Blank(24, 24); }
        }

        internal static Bitmap year_right
        {
            get { return Blank(24, 24); }
        }

        /// <summary>
        /// The colour palette strip: two rows of 14x14 cells, 15 px apart, from x 39 (rows at y 3
        /// and y 18), on the light back colour and between the grey lines that the control treats
        /// as not selectable.
        /// </summary>
        internal static Bitmap hLccBRDkcF()
        {
            // 165x35 is the same size as the lineStyle colour box on the capture form that shows
            // this strip.
            Bitmap bitmap = new Bitmap(165, 35);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(254, 254, 254));
                using (Pen line = new Pen(Color.FromArgb(133, 141, 151)))
                {
                    // This is the grey vertical line at x 36, just left of the first cell.
                    g.DrawLine(line, 36, 2, 36, 32);
                }
                for (int row = 0; row < 2; row++)
                {
                    // There are eight columns with hues 0, 45, 90 … 315 in steps of 45, so no hue
                    // repeats within a row. Lightness is 0.5 on the top row and 0.3 on the bottom
                    // row.
                    for (int col = 0; col < 8; col++)
                    {
                        // Cells step by 15 px. Column 7 starts at x 143 and its frame ends at 157,
                        // inside the 165 width. Row 1 starts at y 17 and ends at 31, inside the 35
                        // height.
                        int x = 38 + col * 15;
                        int y = 2 + row * 15;
                        using (Pen frame = new Pen(Color.FromArgb(110, 126, 149)))
                        {
                            // An outline of width 14 covers 15 pixels, x through x + 14, so
                            // neighbouring frames touch but do not overlap.
                            g.DrawRectangle(frame, x, y, 14, 14);
                        }
                        // Distinct hues along the row; the second row is the darker set.
                        Color cell = CCWin.Imaging.ColorConverterEx.HSLToColor(new CCWin.Imaging.HSL(col * 45, 1d, row == 0 ? 0.5d : 0.3d));
                        using (SolidBrush brush = new SolidBrush(cell))
                        {
                            // The fill is inset one pixel and 13 wide, so it lands inside the
                            // frame lines. For the first cell the fill starts at (39, 3).
                            g.FillRectangle(brush, x + 1, y + 1, 13, 13);
                        }
                    }
                }
            }
            // The Graphics is disposed before this return, so all drawing has finished when the
            // caller gets the bitmap.
            return bitmap;
        }
    }
}
