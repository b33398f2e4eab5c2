namespace CCWin.Imaging
{
    /// <summary>Where a glass highlight sits on its owner rectangle.</summary>
    public enum GlassPosition
    {
        Fill,
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>The weighting used to turn a colour into grey.</summary>
    public enum GrayscaleStyle
    {
        BT907,
        RMY,
        Y
    }

    /// <summary>A colour as three byte channels.</summary>
    public class RGB
    {
        public byte R;
        public byte G;
        public byte B;
    }
}
