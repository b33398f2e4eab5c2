namespace CCWin.SkinClass
{
    /// <summary>Which corners of a rectangle are rounded.</summary>
    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left = 2,
        Right = 3,
        Top = 4,
        Bottom = 5
    }

    /// <summary>The mouse state a control draws.</summary>
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed
    }

    /// <summary>How a button draws itself: from its images or in colour.</summary>
    public enum DrawStyle
    {
        None,
        Img,
        Draw
    }

    /// <summary>How a skinned form draws its title.</summary>
    public enum TitleType
    {
        None,
        Title
    }
}
