/// <summary>
/// A controller button; the value is its index in ControllerUI.buttons.
/// </summary>
public enum ButtonType
{
    L1 = 8,
    R1 = 9,
    LEFT_STICK = 10,
    RIGHT_STICK = 11,
    X = 12,
    Y = 13
}
