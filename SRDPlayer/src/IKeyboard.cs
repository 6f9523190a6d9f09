/// <summary>
/// Marks a component that follows the keyboard input.
/// </summary>
public interface IKeyboard
{
}
