namespace CCWin.SkinControl
{
    /// <summary>
    /// The colour model a <see cref="SkinColorSelectPanel"/> selects in.
    /// </summary>
    public enum ColorSelectMode
    {
        /// <summary>Hue across, luminance down (the default).</summary>
        HSL = 0
    }
}
