/// <summary>
/// The device that drives the UI (Controls.activeInputDevice); KEYBOARD is the default.
/// </summary>
public enum ActiveInputDevice
{
    KEYBOARD,
    PLAYSTATION,
    XBOX,
    SWITCH_PRO,
    MOUSE
}
