namespace CCWin.SkinControl
{
    /// <summary>
    /// What a push panel item shows left of its caption text: nothing, a drawn arrow, or the
    /// owner panel's expand/collapse image.
    /// </summary>
    public enum CaptionImageStyle
    {
        None,
        Draw,
        Image
    }
}
