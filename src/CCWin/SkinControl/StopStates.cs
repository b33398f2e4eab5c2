using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The state a <see cref="SkinTextBox"/> is held in; every value but NoStop has the value of
    /// the <see cref="ControlState"/> of the same name.
    /// </summary>
    public enum StopStates
    {
        NoStop = -1,
        Normal = (int)ControlState.Normal,
        Hover = (int)ControlState.Hover,
        Pressed = (int)ControlState.Pressed
    }
}
