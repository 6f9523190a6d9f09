/*
 * Runs the demo settings panel. Each interval, music, transition and toggle control writes its
 * value into the DemoModeSerializer singleton through listeners registered from Start, and
 * DemoSettingsUI writes stored values back into the same controls. DemoSettingsMenu loads saved
 * JSON and shows the panel. OkButton, CancelButton, PreviewButton and GoToDemoListReorder close
 * it, update DemoPlay's current set and model list, and move to another menu. Other methods manage
 * per-demo folders under the persistent data path: they copy thumbnails and audio into
 * _dstDirectory and load clips through UnityWebRequest coroutines into the shared AudioSource.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;


public class DemoSettings : Singleton<DemoSettings>
{
    public Menu                       DemoSettingsPanel;
    [SerializeField]
    private TMP_Dropdown              intervalDropdown;
    public Dropdown              bgmDropdown;
    [SerializeField]
    private TMP_Dropdown              transitionDropdown;
    [SerializeField]
    private Toggle                    autoSlideShow;
    [SerializeField]
    private Toggle                    loop;
    [SerializeField]
    private Toggle                    shuffle;
    [SerializeField]
    private Toggle                    keepCameraPosition;
    [SerializeField]
    private Toggle                    passwordLock;
    [SerializeField]
    private InputField demoNameInputField;
    [SerializeField]
    private TMP_Text intervalText;
    [SerializeField]
    private TMP_Text loopText;
    [SerializeField]
    private TMP_Text shuffleText;
    [SerializeField]
    private TMP_Text intervalDropdownText;
    /// <summary>
    /// Index into the serializer's demoSets.Sets, found by name in DemoSettingsMenu. It stays -1
    /// when no name matches.
    /// </summary>
    [SerializeField]
    private int currentIndexDemoSet;
    [SerializeField]
    private Toggle               autoDemoToggle;
    [SerializeField]
    private GameObject            arrangeModelOrder;
    [SerializeField]
    private Toggle               resetToggle;
    /// <summary>
    /// Keeps the name typed for a new demo set when OkButton saves it.
    /// </summary>
    string tempName;
    private string AudioPath;
    private char[] invalidChars = Path.GetInvalidFileNameChars();

    /// <summary>
    /// Filled by AddAudioClip after AddNewAudio loads a clip. LoadAudioViaIndex searches
    /// BGMFileBrowser's own list, not this one.
    /// </summary>
    private List<LoadedAudio> loadedAudios = new List<LoadedAudio>();

    //Thumbnail Directory
    private const string AUDIOSAVE_FOLDER = "DemoAudioAndThumbnails";
    /// <summary>
    /// Per-demo folder: the audio root with the demo name appended directly.
    /// InitializeThumbnailPersistentDirectory sets it, and the thumbnail and audio copies target
    /// it.
    /// </summary>
    public string _dstDirectory;
    /// <summary>
    /// Thumbnail source folder, stored by the two-argument CopyThumbnails and read by the
    /// parameterless one.
    /// </summary>
    public string source;
    public string destination;

    public AudioSource audioSource;
    /// <summary>
    /// Root for demo files. Per-demo folders are this path with the demo name appended with no
    /// separator, so demo 'Intro' gives '&lt;persistentDataPath&gt;/DemoAudioAndThumbnailsIntro'.
    /// </summary>
    private string audioFolder
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, AUDIOSAVE_FOLDER);
        }
    }

    /// <summary>
    /// isDemoPlay is set when preview starts from the options button. Together with fromPreview, it
    /// sends OkButton down its modification path.
    /// </summary>
    public bool isDemoPlay;
    public bool fillUIDataForPreview;
    public bool fromPreview;
    /// <summary>
    /// Gates the one-time refill in DemoSettingsMenu, which clears it again after refilling.
    /// </summary>
    private bool cancelDemoBool = false;

    /// <summary>
    /// Navigation is a struct, so these are independent copies of the toggles' navigation, captured
    /// in Start.
    /// </summary>
    private Navigation autoNavOff;
    private Navigation autoNavOn;
    private Navigation resetNavOff;
    private Navigation resetNavOn;
    /// <summary>
    /// Set by CheckDemoSettingsEditing only while the settings menu is the active category.
    /// CancelButton and OkButton clear it.
    /// </summary>
    public bool DemoSettingsEditingFlag;

    void Start()
    {
        DemoSettingsEditingFlag = false;
        // Listeners are registered once here. Calling ActivateButtonListeners again would add
        // every handler a second time.
        ActivateButtonListeners();
        // The AudioSource must be on this GameObject. Music loops and only starts through
        // PlayAudio or RestartAudio.
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.loop = true;

        //Auto & Reset Demo Navigation
        autoNavOn = autoNavOff = autoDemoToggle.navigation;
        autoNavOff.selectOnDown = null;

        resetNavOn = resetNavOff = resetToggle.navigation;
        resetNavOff.selectOnUp = null;
    }

	public void ActivateButtonListeners()
    {
		intervalDropdown.onValueChanged.AddListener(IntervalDropdownValueChanged);
		bgmDropdown.onValueChanged.AddListener(BGMDropdownValueChanged);
		transitionDropdown.onValueChanged.AddListener(TransitionDropdownValueChanged);
		autoSlideShow.onValueChanged.AddListener(AutoSlideShowValueChanged);
		loop.onValueChanged.AddListener(LoopValueChanged);
		shuffle.onValueChanged.AddListener(ShuffleValueChanged);
		keepCameraPosition.onValueChanged.AddListener(KeepCameraPositionValueChanged);
		passwordLock.onValueChanged.AddListener(PasswordLockValueChanged);
	}

	/// <summary>
	/// Greys out and locks the interval, loop and shuffle options when auto slideshow is off, and
	/// re-enables them when it is on. It also rewires controller navigation so locked options are
	/// skipped.
	/// </summary>
	public void CheckValueOfAutoSlideShow(bool auto = false)
	{
		if (!auto)
		{
			// These assignments fire their listeners when the value actually changes. The
			// serializer's interval name then becomes option 1's text, and isLoop and isShuffle
			// become false.
			intervalDropdown.value = 1;
			loop.isOn = false;
			shuffle.isOn = false;
			intervalDropdown.enabled = false;
			loop.interactable = false;
			intervalText.color = shuffleText.color = loopText.color = Color.gray;
			shuffle.interactable = false;
			intervalDropdown.GetComponent<Image>().color = Color.gray;
			loop.transform.GetChild(0).GetComponent<Image>().color = Color.gray;
			shuffle.transform.GetChild(0).GetComponent<Image>().color = Color.gray;
			intervalDropdownText.color = Color.gray;

			//Auto demo Navigation
			Navigation navi = autoDemoToggle.navigation;
			// With the options greyed out, pressing down from the auto toggle lands on the reorder
			// button, and pressing up from that button returns to the toggle.
			navi.selectOnDown = arrangeModelOrder.GetComponentInChildren<Button>();
			autoDemoToggle.navigation = navi;
			navi = arrangeModelOrder.GetComponentInChildren<Button>().navigation;
			navi.selectOnUp = autoDemoToggle;
			arrangeModelOrder.GetComponentInChildren<Button>().navigation = navi;
		}
		else
		{
			intervalDropdown.enabled = true;
			loop.interactable = true;
			shuffle.interactable = true;
			intervalText.color = shuffleText.color = loopText.color = Color.white;
			intervalDropdown.GetComponent<Image>().color = Color.white;
			loop.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			shuffle.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			intervalDropdownText.color = Color.white;

			//Auto demo Navigation
			autoDemoToggle.navigation = autoNavOn;
			// Restores the toggle's navigation captured in Start and links the reorder button back
			// up to shuffle, the last option that was re-enabled.
			Navigation navi = arrangeModelOrder.GetComponentInChildren<Button>().navigation;
			navi.selectOnUp = shuffle;
			arrangeModelOrder.GetComponentInChildren<Button>().navigation = navi;

			//Reset Demo Set
			resetToggle.navigation = resetNavOn;
		}
		// Runs after the UI changes, so toggling auto while the settings menu is active marks the
		// demo as edited.
		CheckDemoSettingsEditing();
	}

    /// <summary>
    /// Replays whichever clip is assigned, starting from its beginning.
    /// </summary>
    public void RestartAudio()
    {
        audioSource.time = 0.0f;
        audioSource.Play();
    }

    /// <summary>
    /// Call this after the password lock's visibility or interactability changes, so navigation
    /// never stops on a hidden or locked toggle.
    /// </summary>
    public void CheckValueOfPassword()
	{
		SetTransitionDropdownNavigation();
		SetDemoNameInputFieldNavigation();
		CheckDemoSettingsEditing();
	}

	private void SetTransitionDropdownNavigation()
	{
		Navigation navi = transitionDropdown.navigation;
		// Example: with the lock hidden, pressing down from the transition dropdown goes straight
		// to the name field.
		if (!passwordLock.gameObject.activeSelf || passwordLock.interactable == false)
		{
			navi.selectOnDown = demoNameInputField;
		}
		else
		{
			navi.selectOnDown = passwordLock;
		}

		transitionDropdown.navigation = navi;
	}

	private void SetDemoNameInputFieldNavigation()
	{
		Navigation navi = demoNameInputField.navigation;
		// Mirrors the dropdown rule, so the up and down links between these controls stay paired.
		if (!passwordLock.gameObject.activeSelf || passwordLock.interactable == false)
		{
			navi.selectOnUp = transitionDropdown;
		}
		else
		{
			navi.selectOnUp = passwordLock;
		}

		demoNameInputField.navigation = navi;
	}

	private void IntervalDropdownValueChanged(int index)
    {
        // Stores the visible option text, not the index. DemoSettingsUI later finds the option
        // again by that text.
        Singleton<DemoModeSerializer>.Instance.intervalDropdownName = intervalDropdown.options[index].text;
        CheckDemoSettingsEditing();
    }
    private void BGMDropdownValueChanged(int index)
    {
        Singleton<DemoModeSerializer>.Instance.bgmSelectedName = bgmDropdown.options[index].text;
		CheckDemoSettingsEditing();
	}
    private void TransitionDropdownValueChanged(int index)
	{
		Singleton<DemoModeSerializer>.Instance.transitionName = transitionDropdown.options[index].text;
		CheckDemoSettingsEditing();
	}
    private void AutoSlideShowValueChanged(bool auto)
    {
        Singleton<DemoModeSerializer>.Instance.isAutoSlideShow = auto;

        CheckValueOfAutoSlideShow(auto);
        CheckDemoSettingsEditing();
    }
    private void LoopValueChanged(bool loop)
    {
        Singleton<DemoModeSerializer>.Instance.isLoop = loop;
		CheckDemoSettingsEditing();
	}
    private void ShuffleValueChanged(bool shuffle)
    {
        Singleton<DemoModeSerializer>.Instance.isShuffle = shuffle;
		CheckDemoSettingsEditing();
	}
    private void KeepCameraPositionValueChanged(bool keep)
    {
        // The stored flag is the inverse of the toggle: a checked toggle saves
        // isKeepCameraPosition as false. DemoSettingsUI inverts it back when refilling.
        Singleton<DemoModeSerializer>.Instance.isKeepCameraPosition = !keep;
		CheckDemoSettingsEditing();
	}
    private void PasswordLockValueChanged(bool passwordLock)
	{
        Singleton<DemoModeSerializer>.Instance.isPasswordLock = passwordLock;
		CheckDemoSettingsEditing();
	}
    //..Demo ends here..//.

    public void OpenDemoSettings()
    {
        //create demo have to have atleast one model for demo settings panel to be active
        if (Singleton<CreateDemo>.Instance.m_DemoModels.Count > 0)
        {
            DemoSettingsMenu();
        }
    }
    /// <summary>
    /// Loads the saved JSON, shows the panel and applies the auto-slideshow lock. The reorder
    /// button is shown only in edit mode. When a list set is selected and cancelDemoBool is set,
    /// the stored data for that set is refilled.
    /// </summary>
    public void DemoSettingsMenu()
    {
        //JSON DATAS ARE POPULATED FOR DEMOSETTINGS
        Singleton<DemoModeSerializer>.Instance.PopulateSavedJson();

        //Set ActivePanel to the panel to Enable visibilty
        DemoSettingsPanel.Activate(false);

        //auto slideshow automatically enables or disables all the UI functions
        CheckValueOfAutoSlideShow(Singleton<DemoModeSerializer>.Instance.isAutoSlideShow);

        //view/edit demo reorder GO btn active/deactive //..Demo
        if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress)
            arrangeModelOrder.SetActive(true);
        else
            arrangeModelOrder.SetActive(false);

        //Refill demo datas to change if user changes settings after deleting model from reorder or create.
        if (Singleton<DynamicDemoSetList>.Instance.currentSetIndex != -1 && cancelDemoBool)
        {
            if (Singleton<DemoPlay>.Instance.m_CurrentDemoSet != null)
            {
                // When there is no current set, the index from an earlier call is kept. The
                // fallback below runs only if that index is -1. The result, possibly still -1,
                // goes to RefillDemoData.
                currentIndexDemoSet = Singleton<DemoModeSerializer>.Instance.demoSets.Sets.FindIndex(x => x.demoListName == Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName);
            }
            if (currentIndexDemoSet == -1) //if refreshed retrive from this data.
            {
                currentIndexDemoSet = Singleton<DemoModeSerializer>.Instance.demoSets.Sets.FindIndex(x => x.demoListName == Singleton<DemoModeSerializer>.Instance.demoNameUpdatedBeforePreview);
            }

            Singleton<DemoModeSerializer>.Instance.RefillDemoData(currentIndexDemoSet);
            cancelDemoBool = false;
        }

    }
    /// <summary>
    /// In edit mode this hides the global and option menus, destroys the built demo set, clears
    /// DemoPlay's models and returns to the demo mode menu. Otherwise it returns to demo creation
    /// through SetPresetValuesAfterCancel.
    /// </summary>
    public void CancelButton()
    {
        if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress)
        {
            DemoSettingsPanel.DeActivate();
            Singleton<MenuController>.Instance.m_GlobalMenuGlobalMenu.hideImmediately();
            Singleton<MenuController>.Instance.m_ExploreOptionsMenu.gameObject.SetActive(false);
            Singleton<MenuController>.Instance.m_SingleViewOptionsMenu.gameObject.SetActive(false);
            Singleton<CreateDemo>.Instance.DestroyDemoSet();
            Singleton<DemoPlay>.Instance.m_DemoModels.Clear();
            Singleton<MenuController>.Instance.m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
            Singleton<MenuController>.Instance.m_DemoMode.Activate(false);
            fillUIDataForPreview = false;
            // Cleared last, so later panels no longer treat the session as an edit.
            Singleton<DynamicDemoSetList>.Instance.EditButtonPress = false;
        }
        else
        {
            SetPresetValuesAfterCancel();
        }

        DemoSettingsEditingFlag = false;
    }

	/// <summary>
	/// Clears the typed name in both the serializer and its input field, shows the create-demo menu
	/// and hides this panel on a later frame. It then stops the music and resets the serializer to
	/// default settings.
	/// </summary>
	private void SetPresetValuesAfterCancel()
	{
		Singleton<DemoModeSerializer>.Instance.demoNameTextField = "";
		Singleton<DemoModeSerializer>.Instance.inputField.text = "";
		fillUIDataForPreview = false;
		Singleton<MenuController>.Instance.m_CreateDemo.Activate(true);

		//to ignore customization popup if it's active.
		Invoke("DisableDemoSettings", 0.001f);
		
		// Stops the preview music and drops the clip, so the next open starts silent.
		audioSource.Stop();
		audioSource.clip = null;

		if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress == false)
		{
			Singleton<DemoModeSerializer>.Instance.SetDefaultValuesToDemoSettings();
		}
	}

    /// <summary>
    /// Target of the delayed Invoke calls. The string used there must match this method's name.
    /// </summary>
    private void DisableDemoSettings()
    {
        DemoSettingsPanel.DeActivate();
    }
    /// <summary>
    /// Commits the settings. A name clash with another set shows the warning panel instead of
    /// saving. Editing an existing set replaces its stored entry and per-demo folder. A new set is
    /// saved directly.
    /// </summary>
    public void OkButton()
    {
        //Sets the selectedhilighted demo set to current //..Demo.
        if(Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex != 0)
        {
            // selectedHighlightedIndex is 1-based with 0 meaning no selection, hence the -1; the
            // set's models replace what m_DemoModels held, so a second OK does not add them again.
            Singleton<DemoPlay>.Instance.m_CurrentDemoSet = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1];
            Singleton<DemoPlay>.Instance.m_DemoModels.Clear();

            foreach (SelectedModelsForDemo selectedModels in Singleton<DemoPlay>.Instance.m_CurrentDemoSet.selectedModels)
            {
                Singleton<DemoPlay>.Instance.m_DemoModels.Add(selectedModels.selectedModel);
            }
        }

        DemoModeSerializer demoInstance = Singleton<DemoModeSerializer>.Instance;
        //Duplicate demo name condition
        DemoSet duplicateNameDemoSet = demoInstance.demoSets.Sets.Find(x => x.demoListName == demoInstance.demoNameTextField);
        // An empty name stops here without saving or closing the panel, although the model list
        // above has already been replaced.
        if (demoInstance.demoNameTextField == "")
        {
            return;
        }
        // Warns only when another set already uses the typed name and the name differs from the
        // current set's own. Example: while editing 'Intro', typing 'Outro' when 'Outro' exists
        // shows the warning.
        if (duplicateNameDemoSet != null && Singleton<DemoPlay>.Instance.m_CurrentDemoSet != null
            && demoInstance.inputField.text != Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName)//skip when user is editting.
        {
            // When the current set is the temporary 'Preview' entry and a name was recorded before
            // preview, the clash is with itself and is not reported.
            if(Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName != "Preview" || demoInstance.demoNameUpdatedBeforePreview == "") //not to throw warning after preview...
            {
                DemoSettingsPanel.DeActivate();
                demoInstance.demoNameWarningPanel.SetActive(true);
                // _dstDirectory is pointed at the typed name's folder even on this early return.
                InitializeThumbnailPersistentDirectory();
                return;
            }
            
        }

        // Modification path: a set was picked from the list, playback started from the options
        // button, or the panel came from preview.
        if (Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex != 0 || isDemoPlay || fromPreview)//Modification...
        {
            //Remove old demo set and save new
            int currentDemoSetIndex = demoInstance.demoSets.Sets.FindIndex(x => x.demoListName == Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName);

            if(currentDemoSetIndex == -1)
            {
                currentDemoSetIndex = demoInstance.demoSets.Sets.FindIndex(x => x.demoListName == "Preview");

                if(currentDemoSetIndex == -1) //if refreshed
                    currentDemoSetIndex = demoInstance.demoSets.Sets.FindIndex(x => x.demoListName == demoInstance.demoNameBeforePreview);
            }
            if (currentDemoSetIndex != -1) //since reorder functional not available
            {
                int currentDemos = demoInstance.demoSets.Sets[currentDemoSetIndex].selectedModels.Count;
                int currentPlayDemos = Singleton<DemoPlay>.Instance.m_DemoModels.Count;
                // With equal counts and shuffle off, DemoPlay's models are rewritten in the stored
                // order. Unequal counts leave the list as it is.
                if(currentDemos == currentPlayDemos && !Singleton<DemoModeSerializer>.Instance.isShuffle) //if demo is not shuffled when ok button pressed
                {
                    for (var i = 0; i < currentDemos; i++)
                        Singleton<DemoPlay>.Instance.m_DemoModels[i] = demoInstance.demoSets.Sets[currentDemoSetIndex].selectedModels[i].selectedModel;
                }
            }

            // A preview set first has every 'Preview' entry removed from the list, then takes the
            // typed name.
            if (Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName == "Preview")
            {
                demoInstance.demoSets.Sets.RemoveAll(x => x.demoListName == "Preview");
                Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName = demoInstance.demoNameTextField;
            }

            // Every set with the current name is removed before SaveDemoList runs. The per-demo
            // folder is built like _dstDirectory but from the current set's name, and it is
            // deleted recursively.
            demoInstance.demoSets.Sets.RemoveAll(x => x.demoListName == Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName);
            InitializeThumbnailPersistentDirectory();
            string audioTargetFolder = Path.Combine(Application.persistentDataPath, AUDIOSAVE_FOLDER) + Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName;
            if (Directory.Exists(audioTargetFolder))
            {
                Directory.Delete(audioTargetFolder, true);
            }

            demoInstance.SaveDemoList();
            DemoSettingsPanel.DeActivate();
            fillUIDataForPreview = true;
        }
        else
        {
			// New set: saved without removing any entry, and its name is kept in tempName.
			demoInstance.SaveDemoList();
            DemoSettingsPanel.DeActivate();
            tempName = demoInstance.demoNameTextField;
        }

        // Reset on every path past the early returns. Those returns leave edit mode and the
        // editing flag as they were.
        fromPreview = false;
        Singleton<DynamicDemoSetList>.Instance.EditButtonPress = false;//refill text
        DemoSettingsEditingFlag = false;
    }

    /// <summary>
    /// Hides this panel, opens the preview menu and saves a temporary preview set. It then either
    /// commits the edit through OkButton or starts playback. Finally it destroys the built set and
    /// deletes the 'Preview' entry.
    /// </summary>
    public void PreviewButton()
    {
        //To check from the options button - preview
        if(Singleton<DemoPlay>.Instance.m_CurrentDemoPlayButton == DemoPlayButtonPress.OPTIONSBUTTON)
        {
            isDemoPlay = true;
            fillUIDataForPreview = true;
        }
            
        Singleton<MenuController>.Instance.m_DemoPreview.Activate(false);
        DemoSettingsPanel.DeActivate();
        Singleton<DemoModeSerializer>.Instance.SaveDemoForPreview();

        //demosettings is called from create demo and reorder but preview and ok button should only configure once.
        if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress)
        {
            Singleton<DemoModeSerializer>.Instance.isPreview = true;
            // In edit mode, OkButton runs with isPreview already set, so the edit is committed
            // once, here. Otherwise play starts from the serializer's current index plus one.
            OkButton();
        }
        else
        {
            Singleton<DemoModeSerializer>.Instance.isPreview = true;
            Singleton<DemoPlay>.Instance.StartDemoPlay(Singleton<DemoModeSerializer>.Instance.m_CurrentDemoSetIndex+1);
        }

        // Runs after play has started or the edit is committed, so the temporary 'Preview' entry
        // does not stay in the list.
        Singleton<CreateDemo>.Instance.DestroyDemoSet();
        Singleton<DemoModeSerializer>.Instance.DeleteDemoSet("Preview");
    }
    /// <summary>
    /// Copies the serializer's stored values into the controls by option text and toggle state.
    /// </summary>
    public void DemoSettingsUI()
    {
        var demoInstance = Singleton<DemoModeSerializer>.Instance;

        // Set first. If this turns auto off, the listener resets the interval to option 1 and
        // clears loop and shuffle, writing those values into the serializer before the lines below
        // read them.
        autoSlideShow.isOn = demoInstance.isAutoSlideShow;

        //Dropdown
        ChangeDropdownOption(demoInstance.intervalDropdownName, intervalDropdown);
        ChangeDropdownOptionLegacy(demoInstance.bgmSelectedName, bgmDropdown);
        ChangeDropdownOption(demoInstance.transitionName, transitionDropdown);

        shuffle.isOn = demoInstance.isShuffle;
        loop.isOn = demoInstance.isLoop;
        keepCameraPosition.isOn = !demoInstance.isKeepCameraPosition;
        passwordLock.isOn = demoInstance.isPasswordLock;
    }
    public void ChangeDropdownOption(string optionText, TMP_Dropdown dropdown)
    {
        // Matches on the exact option text. An unknown name logs a warning and keeps the current
        // selection, so no change listener fires.
        int index = dropdown.options.FindIndex(option => option.text == optionText);
        if (index != -1)
            dropdown.value = index;
        else
            Debug.LogWarning("Option not found: " + optionText);
    }
    public void ChangeDropdownOptionLegacy(string optionText, Dropdown dropdown)
    {
        // Same lookup for the legacy UI Dropdown used for the music list.
        int index = dropdown.options.FindIndex(option => option.text == optionText);
        if (index != -1)
            dropdown.value = index;
        else
            Debug.LogWarning("Option not found: " + optionText);
    }
    //..Demo//.
    public void InitializeThumbnailPersistentDirectory()
    {
        // Uses the typed name field, not the current set's name, so demoNameTextField must already
        // hold the intended name. Example: 'Intro' gives
        // '<persistentDataPath>/DemoAudioAndThumbnailsIntro'.
        _dstDirectory = Path.Combine(Application.persistentDataPath, AUDIOSAVE_FOLDER) + Singleton<DemoModeSerializer>.Instance.demoNameTextField;
    }
    /// <summary>
    /// Copies the file first, then loads it. A null or empty file name skips both steps. The clip
    /// is read from the source folder path, and the result is kept through AddAudioClip when the
    /// request succeeds.
    /// </summary>
    public void AddNewAudio(string _srcFolder, string _filename)
    {
        // -- restore to persistent data path --
        if (CopyAudio(_srcFolder, _filename))
        {
            // -- then load audio clip from persistent data path
            string _path = Path.Combine(_srcFolder, _filename);
            StartCoroutine(ILoadAudioClipFromPath(_path, (_clip) =>
            {
                AddAudioClip(_path, _clip);
            }));
        }
    }

    // -- load audio from path --
    private IEnumerator ILoadAudioClipFromPath(string _path, Action<AudioClip> _OnLoad)
    {
        AudioType _audioType = GetAudioType(Path.GetExtension(_path));

        // The request is disposed when the using block exits, after the callback has run.
        using (var www = UnityWebRequestMultimedia.GetAudioClip(_path, AudioType.MPEG))
        {
            yield return www.SendWebRequest();
            // Only successful requests pass their content to the callback.
            if (www.result != UnityWebRequest.Result.Success)
                Debug.LogError(www.error);
            else
                _OnLoad?.Invoke(DownloadHandlerAudioClip.GetContent(www));
        }
    }

    // -- copy audio to persistent data path --
    private bool CopyAudio(string _scrFolder, string _filename)
    {
        // _dstDirectory must already be set by InitializeThumbnailPersistentDirectory. A file of
        // the same name there is overwritten.
        if (string.IsNullOrEmpty(_filename))
        {
            return false;
        }

        // -- if target directory is not exist, create one --
        if (!Directory.Exists(_dstDirectory))
        {
            Directory.CreateDirectory(_dstDirectory);
        }

        string _srcFile = Path.Combine(_scrFolder, _filename);
        string _dstFile = Path.Combine(_dstDirectory, _filename);
        File.Copy(_srcFile, _dstFile, true);

        return true;
    }
    /// <summary>
    /// Reads source, which the two-argument CopyThumbnails stores, so that overload must run first.
    /// Files go to _dstDirectory, not to the stored destination.
    /// </summary>
    public void CopyThumbnails()
    {
        // -- if target directory is not exist, create one --
        if (!Directory.Exists(_dstDirectory))
        {
            Directory.CreateDirectory(_dstDirectory);
        }

        CopyFiles(source, _dstDirectory);
    }

    // -- get audio file type from extension --
    private AudioType GetAudioType(string _fileExt)
    {
        // Lowercasing makes '.MP3' map like '.mp3'. Any other extension, including none, gives
        // UNKNOWN.
        _fileExt = _fileExt.ToLower();
        switch (_fileExt)
        {
            case ".mp3":
                return AudioType.MPEG;
            case ".wav":
                return AudioType.WAV;
            default:
                return AudioType.UNKNOWN;
        }
    }

    private void AddAudioClip(string _path, AudioClip _clip)
    {
        loadedAudios.Add(new LoadedAudio(_path, _clip));
    }

    /// <summary>
    /// Empties the folder but keeps the folder itself. An already empty folder returns early, and a
    /// missing one only logs a warning.
    /// </summary>
    public void MakeTempDirectoryEmptyIfNot(string path)
    {
        if (Directory.Exists(path))
        {
            string[] files = Directory.GetFiles(path);
            string[] directories = Directory.GetDirectories(path);

            if (files.Length == 0 && directories.Length == 0)
            {
                return;
            }

            // Delete all files in the directory
            foreach (string file in files)
            {
                File.Delete(file);
            }

            // Delete all directories in the directory
            foreach (string dir in directories)
            {
                // Recursively delete subdirectories and their contents
                Directory.Delete(dir, true); // 'true' enables recursive deletion
            }
        }
        else
        {
            Debug.LogWarning("Directory does not exist: " + path);
        }
    }
    public void CopyThumbnails(string _source, string _destination)
    {
        source = _source;
        destination = _destination;
    }
    private void CopyFiles(string sourceDir, string destDir)
    {
        // Copy files in the source directory
        foreach (string file in Directory.GetFiles(sourceDir))
        {
            // Only top-level files are copied, each overwriting a file of the same name.
            // Subfolders are not copied.
            string fileName = Path.GetFileName(file);
            string destFile = Path.Combine(destDir, fileName);
            File.Copy(file, destFile, true);
        }
    }
    // -- play audio clip --
    public void PlayAudio(AudioClip _clip)
    {
        // Stopping first restarts playback even when the same clip is passed again.
        audioSource.Stop();
        audioSource.clip = _clip;
        audioSource.Play();
    }
    /// <summary>
    /// Index 0 means no music. Indices 1-3 are built-in clips, then a loaded clip of the browser
    /// named audioName, else "&lt;audioName&gt;.mp3" is loaded from AudioPath.
    /// </summary>
    public void LoadAudioViaIndex(int index, string audioName)
    {
        // Cleared first, so index 0 leaves no clip assigned. Example: index 2 plays
        // defaultAudios[1]. Index 5 with the name 'song' searches the browser's loaded clips for
        // 'song', then falls back to loading AudioPath joined with 'song.mp3'.
        audioSource.clip = null;
        if (index == 0)
            return;
        // The upper bound is fixed at 4 rather than taken from defaultAudios.Length, so it assumes
        // three defaults.
        if(index <4 && index >=1)
        {
            AudioClip  clip = Singleton<BGMFileBrowser>.Instance.defaultAudios[index-1];
            PlayAudio(clip);
            return;
        }
        // By name: at start the browser lists its files by date, not in the order they were imported.
        int loaded = Singleton<BGMFileBrowser>.Instance.loadedAudios.FindIndex(a => Path.GetFileNameWithoutExtension(a.path) == audioName);
        if (loaded != -1)
        {
            AudioClip clip = Singleton<BGMFileBrowser>.Instance.loadedAudios[loaded].clip;
            PlayAudio(clip);
            return;
        }
        // AudioPath must have been set by GeneratePathOfAudio before this fallback runs. The clip
        // plays when the coroutine finishes.
        string path = Path.Combine(AudioPath, audioName + ".mp3");
        StartCoroutine(LoadAudio(path, (_clip) =>
        {
            PlayAudio(_clip);
        }));
    }
    public void GeneratePathOfAudio(string path)
    {
        // Combining a single path returns audioFolder unchanged. The argument is appended without
        // a separator, so passing a demo name gives the same folder as
        // InitializeThumbnailPersistentDirectory.
        AudioPath = Path.Combine(new string[] { audioFolder })+path;
    }

    // -- load audio from path --
    private IEnumerator LoadAudio(string path, Action<AudioClip> _OnLoad)
    {
        using (var www = UnityWebRequestMultimedia.GetAudioClip(path, AudioType.MPEG))
        {
            yield return www.SendWebRequest();
            if (www.result == UnityWebRequest.Result.ConnectionError)
                Debug.LogError(www.error);
            else
                _OnLoad?.Invoke(DownloadHandlerAudioClip.GetContent(www));
        }
    }

    /// <summary>
    /// An empty argument falls back to the folder of the currently typed name. Only top-level .mp3
    /// files are deleted, and the folder must exist for GetFiles.
    /// </summary>
    public void DeleteAudioFilesFromDemoSet(string demoPath)
    {
        if (string.IsNullOrEmpty(demoPath))
        {
            InitializeThumbnailPersistentDirectory();
            demoPath = _dstDirectory;
        }

        string[] mp3Files = Directory.GetFiles(demoPath, "*.mp3");
        if (mp3Files.Length == 0)
        {
            return;
        }

        foreach (var file in mp3Files)
        {
            File.Delete(file);
        }
    }
    /// <summary>
    /// Copies '&lt;name&gt;.mp3' from the music browser's folder into _dstDirectory, but only when
    /// that folder already exists. Unlike CopyAudio, it does not create the folder.
    /// </summary>
    public void CopyAudioForPreview(string _filename)
    {
        if (string.IsNullOrEmpty(_filename))
        {
            return;
        }
        string _srcFile = Path.Combine(Singleton<BGMFileBrowser>.Instance.audioFolder, _filename+".mp3");
        string _dstFile = Path.Combine(_dstDirectory, _filename+".mp3");
        if(Directory.Exists(_dstDirectory))
            File.Copy(_srcFile, _dstFile, true);
    }
	/// <summary>
	/// Needs a highlighted set, meaning selectedHighlightedIndex is at least 1, because index minus
	/// one addresses demoSets.Sets. The panel hides on a later frame. The set's data is refilled,
	/// and DemoPlay's current set and models are rebuilt before the reorder list is built from
	/// them.
	/// </summary>
	public void GoToDemoListReorder()
	{
		// Cleared before the list is rebuilt, so earlier reorder indices are not carried over.
		Singleton<DemoListReorder>.Instance.editorderIndexList.Clear();

		Invoke("DisableDemoSettings", 0.001f);

		Singleton<DemoModeSerializer>.Instance.RefillDemoData(Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1);
		Singleton<DemoPlay>.Instance.m_CurrentDemoSet = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1];
		Singleton<DemoPlay>.Instance.m_DemoModels.Clear();

		foreach (SelectedModelsForDemo selectedModels in Singleton<DemoPlay>.Instance.m_CurrentDemoSet.selectedModels)
		{
			Singleton<DemoPlay>.Instance.m_DemoModels.Add(selectedModels.selectedModel);
		}

		Singleton<MenuController>.Instance.m_DemoReorderList.Activate(false);
		Singleton<DemoListReorder>.Instance.CreateDemoModelInfoList();
	}
    /// <summary>
    /// Changes made while another menu category is active do not set the flag, and nothing here
    /// clears it.
    /// </summary>
    public void CheckDemoSettingsEditing()
    {
        if(Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOSETTINGS)
        {
            DemoSettingsEditingFlag = true;
        }
    }
}
