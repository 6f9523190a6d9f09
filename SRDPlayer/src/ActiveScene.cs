/// <summary>
/// The scene the viewer is in (MenuController.ActiveScene).
/// </summary>
public enum ActiveScene
{
    EXPLORE,
    SINGLEVIEW,
    DEMOCREATION,
    DEMOPLAY
}
