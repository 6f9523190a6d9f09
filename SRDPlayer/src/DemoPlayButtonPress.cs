/// <summary>
/// The last button pressed during demo play (DemoPlay.m_CurrentDemoPlayButton).
/// </summary>
public enum DemoPlayButtonPress
{
    NONE,
    TOGGLEBUTTON,
    OPTIONSBUTTON
}
