namespace Rendering
{
    /// <summary>How a bar's image is laid over the filled part.</summary>
    public enum BackStyle
    {
        /// <summary>Stretched to the whole control and cut to the filled part.</summary>
        Stretch = 0,
        /// <summary>Tiled over the filled part at its own size.</summary>
        Zoom = 1
    }
}
