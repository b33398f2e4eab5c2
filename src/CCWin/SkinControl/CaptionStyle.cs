namespace CCWin.SkinControl
{
    /// <summary>Where a <see cref="SkinCaptionPanel"/> puts its caption band.</summary>
    public enum CaptionStyle
    {
        Top,
        Bottom
    }
}
