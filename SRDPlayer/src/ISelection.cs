/// <summary>
/// Marks a component that follows the UI selection.
/// </summary>
public interface ISelection
{
}
