using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    /// <summary>The mouse state of a windowless button.</summary>
    public enum SkinButtonState
    {
        Normal,
        Hover,
        Pressed,
        /// <summary>Pressed on the button, with the pointer now outside it.</summary>
        PressLeave
    }

    /// <summary>Where a button's fore path points; the path is drawn pointing up.</summary>
    public enum ForePathRatoteDirection
    {
        Up,
        Right,
        Down,
        Left
    }

    /// <summary>The outline of a windowless button.</summary>
    public enum ButtonBorderType
    {
        Rectangle
    }

    /// <summary>Whether a button's fore path is filled or outlined.</summary>
    public enum ForePathRenderMode
    {
        Fill,
        Draw
    }

    /// <summary>Gives the fore path (an up-pointing shape) that fits the rectangle.</summary>
    public delegate GraphicsPath ButtonForePathGetter(Rectangle rect);
}
