using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The default look of a <see cref="WLScrollBar"/>: sizes, spacing and colours of the bar,
    /// its two side buttons and its thumb.
    /// </summary>
    public class SkinScrollBarThemeBase
    {
        public SkinScrollBarThemeBase()
        {
            ShowSideButtons = true;
            SideButtonLength = 16;
            InnerPaddingWidth = 0;
            MiddleButtonOutterSpace1 = 1;
            MiddleButtonOutterSpace2 = 1;

            DrawBackground = true;
            BackColor = Color.FromArgb(240, 240, 240);
            DrawBorder = false;
            BorderColor = Color.FromArgb(200, 200, 200);
            BackgroundRadius = 0;

            DrawExtraMiddleLine = false;
            ExtraMiddleLineColor = Color.FromArgb(220, 220, 220);
            ExtraMiddleLineLength = 1;

            DrawLinesInMiddleButton = true;
            MiddleBtnLineOutterSpace1 = 4;
            MiddleBtnLineOutterSpace2 = 4;
            MiddleButtonLine1Color = Color.FromArgb(140, 140, 140);
            MiddleButtonLine2Color = Color.FromArgb(230, 230, 230);

            SideButtonTheme = new WLButtonTheme();
            MdlButtonTheme = new WLButtonTheme();
            SideButtonForePathGetter = new ButtonForePathGetter(UpArrowPath);
            SideButtonForePathSize = new Size(7, 4);
            HowSideButtonForePathDraw = ForePathRenderMode.Fill;
            SideButtonBorderType = ButtonBorderType.Rectangle;
        }

        /// <summary>Whether the two end buttons are shown.</summary>
        public bool ShowSideButtons { get; set; }
        /// <summary>Length of an end button along the bar.</summary>
        public int SideButtonLength { get; set; }
        /// <summary>Space between the bar's edge and everything in it.</summary>
        public int InnerPaddingWidth { get; set; }
        /// <summary>Space along the bar between the end buttons and the track.</summary>
        public int MiddleButtonOutterSpace1 { get; set; }
        /// <summary>Space across the bar on both sides of the thumb.</summary>
        public int MiddleButtonOutterSpace2 { get; set; }

        public bool DrawBackground { get; set; }
        public Color BackColor { get; set; }
        public bool DrawBorder { get; set; }
        public Color BorderColor { get; set; }
        public int BackgroundRadius { get; set; }

        /// <summary>Whether a line runs along the middle of the bar.</summary>
        public bool DrawExtraMiddleLine { get; set; }
        public Color ExtraMiddleLineColor { get; set; }
        /// <summary>Thickness of the middle line.</summary>
        public int ExtraMiddleLineLength { get; set; }

        /// <summary>Whether three grip lines are drawn on the thumb.</summary>
        public bool DrawLinesInMiddleButton { get; set; }
        /// <summary>Least space along the thumb on each side of the grip lines.</summary>
        public int MiddleBtnLineOutterSpace1 { get; set; }
        /// <summary>Space across the thumb on each side of the grip lines.</summary>
        public int MiddleBtnLineOutterSpace2 { get; set; }
        public Color MiddleButtonLine1Color { get; set; }
        public Color MiddleButtonLine2Color { get; set; }

        public WLButtonTheme SideButtonTheme { get; set; }
        public WLButtonTheme MdlButtonTheme { get; set; }
        public ButtonForePathGetter SideButtonForePathGetter { get; set; }
        public Size SideButtonForePathSize { get; set; }
        public ForePathRenderMode HowSideButtonForePathDraw { get; set; }
        public ButtonBorderType SideButtonBorderType { get; set; }

        /// <summary>A triangle pointing up that fills the rectangle.</summary>
        private static GraphicsPath UpArrowPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new Point[]
            {
                new Point(rect.Left, rect.Bottom),
                new Point(rect.Left + rect.Width / 2, rect.Top),
                new Point(rect.Right, rect.Bottom)
            });
            return path;
        }
    }
}
