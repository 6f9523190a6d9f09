/// <summary>
/// The text colour chosen in TextController; the value is the index in its m_Colors and in the
/// colour dropdown.
/// </summary>
public enum TextColor
{
}
