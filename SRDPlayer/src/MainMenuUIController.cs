/*
 * Drives the main menu. It switches between the options canvas, the category list and the themes,
 * settings and controls screens by toggling GameObjects, flips between paired sub-panels, and
 * binds two sliders to sounds held by AudioManager. Category buttons hand their category to
 * SceneController and move to the catalogue. The model spawner and file browser button are shown
 * only on the options screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIController : MonoBehaviour
{
    [Header("MainMenu UI Elements")]
    public GameObject m_ModelSpawner;

    [Space(10)]
    public Canvas m_CategoriesCanvas;
    public Canvas m_MenuOptionsCanvas;

    [Space(10)]
    public Canvas m_ThemesCanvas;
    public Canvas m_SettingsCanvas;
    public Canvas m_ControlsCanvas;
    public CategoryInteractableButton[] m_CategoryButtons;

    [Space(10)]
    public GameObject m_PcControlsPanel;
    public GameObject m_ConsoleControlsPanel;

    [Space(10)]
    public GameObject m_AudioSettingsPanel;
    public GameObject m_TextSettingsPanel;

    [Header("Audio Sliders")]
    public Slider m_MusicVolumeSlider;
    public Slider m_SoundEffectsVolumeSlider;

    [Header("File Browser")]
    public Button m_OpenFileBrowserButton;

    private void Awake()
    {
        //Category Buttons function
        foreach (var categoryButton in m_CategoryButtons)
        {
            // foreach gives each iteration its own categoryButton, so each listener keeps the
            // category of the button it was attached to.
            categoryButton.onButtonDownEvent.AddListener(() =>
            {
                //When the button is pressed, the current category will be the button's 
                //designated menu
                SceneController.Instance.currentCategory = categoryButton.category;

                //Go to catalogue scene if user selects one of these buttons
                SceneController.Instance.GoToCatalogue();
            });
        }
    }

    public void Start()
    {
        // The sliders start from live volumes: the music slider reads the source of the sound
        // named Background and the effects slider the one named Click. Both names must exist in
        // AudioManager.sounds, since Array.Find yields null otherwise and the read fails.
        m_MusicVolumeSlider.value = System.Array.Find(AudioManager.instance.sounds,
             (sound) =>sound.Name == "Background").audioSource.volume;

        m_SoundEffectsVolumeSlider.value = System.Array.Find(AudioManager.instance.sounds,
            (sound)=> sound.Name == "Click").audioSource.volume;
    }

    public void GoToCategories()
    {
        // Each GoTo method hides the options canvas and the spawner before showing its target
        // screen. GoToMainMenuOptions reverses this by hiding all four submenu canvases.
        m_MenuOptionsCanvas.gameObject.SetActive(false);
        m_ModelSpawner.gameObject.SetActive(false);

        m_CategoriesCanvas.gameObject.SetActive(true);

        // The file browser button appears only alongside the options canvas.
        m_OpenFileBrowserButton.gameObject.SetActive(false);
    }

    public void GoToMainMenuOptions()
    {
        m_CategoriesCanvas.gameObject.SetActive(false);
        m_SettingsCanvas.gameObject.SetActive(false);
        m_ThemesCanvas.gameObject.SetActive(false);
        m_ControlsCanvas.gameObject.SetActive(false);

        m_MenuOptionsCanvas.gameObject.SetActive(true);
        m_ModelSpawner.gameObject.SetActive(true);

        m_OpenFileBrowserButton.gameObject.SetActive(true);
    }

    public void GoToThemes()
    {
        m_MenuOptionsCanvas.gameObject.SetActive(false);
        m_ModelSpawner.gameObject.SetActive(false);

        m_ThemesCanvas.gameObject.SetActive(true);
        m_OpenFileBrowserButton.gameObject.SetActive(false);
    }

    public void GoToSettings()
    {
        m_MenuOptionsCanvas.gameObject.SetActive(false);
        m_ModelSpawner.gameObject.SetActive(false);

        m_SettingsCanvas.gameObject.SetActive(true);

        m_OpenFileBrowserButton.gameObject.SetActive(false);
    }

    public void GoToControls()
    {
        m_MenuOptionsCanvas.gameObject.SetActive(false);
        m_ModelSpawner.gameObject.SetActive(false);

        m_ControlsCanvas.gameObject.SetActive(true);
        m_OpenFileBrowserButton.gameObject.SetActive(false);
    }


    //Buttons to control which control panels are shown
    public void EnablePCControlsPanel()
    {
        // Each Enable pair switches one panel on and its partner off, so after either call exactly
        // one of the two is visible.
        m_PcControlsPanel.SetActive(true);
        m_ConsoleControlsPanel.SetActive(false);
    }

    public void EnableConsoleControlsPanel()
    {
        m_ConsoleControlsPanel.SetActive(true);
        m_PcControlsPanel.SetActive(false);
    }

    //Buttons to control which setting is shown
    public void EnableAudioSettingsPanel()
    {
        m_AudioSettingsPanel.SetActive(true);
        m_TextSettingsPanel.SetActive(false);
    }

    public void EnableTextSettingsPanel()
    {
        m_TextSettingsPanel.SetActive(true);
        m_AudioSettingsPanel.SetActive(false);
    }

    //Functions for Sliders
    public void ChangeMusicVolume()
    {
        // Music changes only the AudioSource volume of the sound named Background.
        var musicSound = System.Array.Find(AudioManager.instance.sounds, (sound) => sound.Name == "Background");
        musicSound.audioSource.volume = m_MusicVolumeSlider.value;
    }

    public void ChangeSoundEffectsVolume()
    {
        //Change the volume for every sfx
        foreach (var sound in AudioManager.instance.sounds)
        {
            // Every sound flagged m_IsSFX gets the slider value in both its stored volume and its
            // AudioSource, so one slider drives all effects together.
            if (sound.m_IsSFX)
            {
                sound.volume = m_SoundEffectsVolumeSlider.value;
                sound.audioSource.volume = m_SoundEffectsVolumeSlider.value;
            }
        }
    }
    
}
