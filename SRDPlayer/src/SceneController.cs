using UnityEngine;

/// <summary>
/// The catalogue application's scene-wide state: the chosen language, text colour and category,
/// and whether the catalogue is open.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController Instance { get; private set; }

    public Language language;
    public TextColor currentTextColor;
    public Category currentCategory;
    public bool mInCatalogue;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this);
            return;
        }
        Instance = this;
    }

    public void GoToCatalogue()
    {
        if (GameController.Instance != null)
        {
            GameController.Instance.GoToCatalogue();
        }
    }
}
