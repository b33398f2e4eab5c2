/*
 * Holds a back, border and fore colour for each of normal, hover, pressed and disabled. WLButton
 * picks one of each on every paint, with disabled taking precedence over the mouse state. Changing
 * a colour repaints nothing; the button's SetNewTheme swaps the theme and invalidates.
 */
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>The colours a <see cref="WLButton"/> draws with.</summary>
    public class WLButtonTheme
    {
        /// <summary>
        /// The defaults are greys that darken with the state, back going 205, 166, 96, with
        /// disabled lightest at 225; pressed sets a White fore over the darkest back.
        /// </summary>
        public WLButtonTheme()
        {
            BackColorNormal = Color.FromArgb(205, 205, 205);
            BackColorHover = Color.FromArgb(166, 166, 166);
            BackColorPressed = Color.FromArgb(96, 96, 96);
            BackColorDisabled = Color.FromArgb(225, 225, 225);
            BorderColorNormal = Color.FromArgb(190, 190, 190);
            BorderColorHover = Color.FromArgb(150, 150, 150);
            BorderColorPressed = Color.FromArgb(80, 80, 80);
            BorderColorDisabled = Color.FromArgb(210, 210, 210);
            ForeColorNormal = Color.FromArgb(96, 96, 96);
            ForeColorHover = Color.FromArgb(64, 64, 64);
            ForeColorPressed = Color.White;
            ForeColorDisabled = Color.FromArgb(170, 170, 170);
        }

        public Color BackColorNormal { get; set; }
        public Color BackColorHover { get; set; }
        public Color BackColorPressed { get; set; }
        public Color BackColorDisabled { get; set; }

        public Color BorderColorNormal { get; set; }
        public Color BorderColorHover { get; set; }
        public Color BorderColorPressed { get; set; }
        public Color BorderColorDisabled { get; set; }

        public Color ForeColorNormal { get; set; }
        public Color ForeColorHover { get; set; }
        public Color ForeColorPressed { get; set; }
        public Color ForeColorDisabled { get; set; }
    }
}
