using Newtonsoft.Json;
using SimpleFileBrowser;
using SRDPlayer.SRDSettings;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;
using UnityEngine.Networking;
using UnityEngine.UI;


/// <summary>
/// Dropdown layout is the fixed default options, then the recent imports, then the import entry
/// last; other methods index by that order.
/// </summary>
public class BGMFileBrowser : Singleton<BGMFileBrowser>
{
    // Default content audios
    public AudioClip[] defaultAudios;

    [SerializeField] private Dropdown audioDropdown;
    [SerializeField] private AddLocalization localization;
    [SerializeField] private int MAX_AUDIOS = 3; // Files in Audio folder
    /// <summary>
    /// These keys must match entries in the SRDPlayerLocals table; the caption logic treats the
    /// first four indices as built-in options.
    /// </summary>
    private string[] defaultOptions = { "None", "Unknown_Coast", "Simple_Idea", "Air_Between_Us" }; /* For localization hotfix */

    /// <summary>
    /// Set while the file browser is open for music, so NoAudioSelected only reverts the dropdown
    /// when this class opened it.
    /// </summary>
    public bool BGMbool = false;

    public List<LoadedAudio> loadedAudios = new List<LoadedAudio>();

    // put in a new folder only for audio
    private const string AUDIO_FOLDER = "FileBrowserAudio";
    private const string FILE_BROWSER = "Import_File";
    private int currentAudioDropdownValue = 0;

    [Serializable]
    public struct LoadedAudio
    {
        public string path;

        public AudioClip clip;

        public LoadedAudio(string _path, AudioClip _clip)
        {
            path = _path;
            clip = _clip;
        }
    }

    // The folder the imported audio files are kept in
    public string audioFolder
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, AUDIO_FOLDER);
        }
    }

    void OnDestroy()
    {
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
    }

    private void SettingsUpdated(UserSettings _settings)
    {
        UpdateDropdownTexts();
    }

    void Start()
    {
        audioDropdown.onValueChanged.AddListener(PlaySelectedAudio);

        LoadRecentAudioClips();

        // Texts are localized after a one second delay, and the settings listener is only attached
        // after that first pass.
        StartCoroutine(IUpdateDropdownTexts());
    }

    IEnumerator IUpdateDropdownTexts()
    {
        yield return new WaitForSeconds(1);
        UpdateDropdownTexts();
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
    }

    /// <summary>
    /// Rebuilds loadedAudios from disk, keeping at most MAX_AUDIOS of the newest files.
    /// </summary>
    private void LoadRecentAudioClips()
    {
        loadedAudios.Clear();

        // Ensure the folder exists
        if (!Directory.Exists(audioFolder))
            Directory.CreateDirectory(audioFolder);

        // Retrieve all files in the directory
        string[] files = Directory.GetFiles(audioFolder);

        if (files == null || files.Length == 0)
        {
            // Add text shown when there are no audio files
            UpdateDropdownOptions();
            return;
        }

        // Put the most recent files at the front
        files = files.OrderByDescending(x => new FileInfo(x).LastWriteTime).ToArray();

        // Load them up
        int _min = Mathf.Min(files.Length - 1, MAX_AUDIOS - 1);
        LoadedAudio[] _loadedAudios = new LoadedAudio[_min + 1];
        int _count = 0;

        // Loads run in parallel and may finish in any order, so each writes to its own slot; slot
        // _min - _index puts the oldest first and the newest last, the order AddAudioClip expects.
        for (int i = _min; i >= 0; i--)
        {
            int _index = i;
            string _path = files[_index];

            // Load the audios
            StartCoroutine(ILoadAudioClipFromPath(_path, (_clip) =>
            {
                _loadedAudios[_min - _index] = new LoadedAudio(_path, _clip);

                // Once all audios have been loaded
                if (++_count == _loadedAudios.Length)
                {
                    loadedAudios.AddRange(_loadedAudios.Where(a => a.clip != null));
                    UpdateDropdownOptions();
                }
            }));
        }
    }

    // Update the text shown in the dropdown according to available content
    private void UpdateDropdownOptions() /* Hotfix for localization */
    {
        List<string> _options = new List<string>();

        _options.AddRange(defaultOptions);

        foreach (LoadedAudio a in loadedAudios)
        {
            _options.Add(Path.GetFileNameWithoutExtension(a.path));
        }

        _options.Add(FILE_BROWSER);

        audioDropdown.ClearOptions();
        audioDropdown.AddOptions(_options);
        // Restores the previous selection after the options are rebuilt, since ClearOptions
        // discards it.
        UpdateDropdown(currentAudioDropdownValue);

        // Update the dropdown text components according to user's language setting
        UpdateDropdownTexts();
    }

    // Update the selected value and the dropdown's caption
    private void UpdateDropdown(int value)
    {
        currentAudioDropdownValue = value;
        audioDropdown.value = value;
        audioDropdown.RefreshShownValue();
    }

    private IEnumerator ILoadAudioClipFromPath(string _path, Action<AudioClip> _OnLoad)
    {
        // Get the aduio type from the file extension
        AudioType _audioType = GetAudioType(Path.GetExtension(_path));

        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(_path, _audioType))
        {
            yield return www.SendWebRequest();


            // Only successful requests pass their content to the callback; failed ones pass null.
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
                _OnLoad?.Invoke(null);
            }
            else
            {
                _OnLoad?.Invoke(DownloadHandlerAudioClip.GetContent(www));
            }
        }
    }

    // Get audio type via extension
    private AudioType GetAudioType(string _fileExt)
    {
        // Extensions other than .mp3 and .wav map to UNKNOWN and are left to Unity to detect.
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

    private int dropdownValueBeforeFB;
    private void PlaySelectedAudio(int _optionIndex)
    {
        UpdateDropdown(_optionIndex);

        // Update the dropdown text according to user's language setting
        UpdateDropdownTexts();

        // Index behaviour
        dropdownValueBeforeFB = _optionIndex == audioDropdown.options.Count - 1 ? dropdownValueBeforeFB : _optionIndex;

        // The last option is always the import entry.
        if (_optionIndex == audioDropdown.options.Count - 1)
        {
            OpenFileBrowser();
            return;
        }
    }

    /// <summary>
    /// Sets texts for dropdown items as per user's language preference and 
    /// caption text dependent on the currently selected language
    /// </summary>
    public void UpdateDropdownTexts()
    {
        int caption = audioDropdown.value;
        
        UnityEngine.Localization.LocalizedString localizedString;
        
        // Store all localized Text in a container
        List<string> newTexts = new List<string>();
        // Fill in the newTexts container
        for (int i = 0; i < defaultOptions.Length; i++) // 4 Default Audios
        {
            localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", defaultOptions[i]);
            newTexts.Add(localizedString.GetLocalizedString());
        }
        
        // If there are more audio files i.e. added (besides 4 + 1(Import_File)), update as long as the size of the audioDropdown.
        for (int i = defaultOptions.Length; i < audioDropdown.options.Count - 1; i++)
        {
            newTexts.Add(audioDropdown.options[i].text);
        }
        
        localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", FILE_BROWSER);
        newTexts.Add(localizedString.GetLocalizedString());
        
        // Update the dropdown option's text
        for (int i = 0; i < audioDropdown.options.Count; i++)
        {
            // newTexts has one entry per option: defaults, imports, then the import entry.
            audioDropdown.options[i].text = newTexts[i];
        }
        
        // Update the caption text when default option is active
        if (caption < 4 || caption == audioDropdown.options.Count - 1) /* Hotfix for localization */
        {
            localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", caption < 4 ? defaultOptions[caption] : FILE_BROWSER);
            audioDropdown.captionText.text = localizedString.GetLocalizedString();
        }
        else
        {
            audioDropdown.captionText.text = audioDropdown.options[caption].text;
        }
    }

    // Import_File -> Open Folder

    Menu menuBeforeFB; // MainMenu // Also to check if FB is opened
    private void OpenFileBrowser()
    {
        BGMbool = true;

        // Close DemoPlayOption Menu if open
        if (MenuController.Instance.m_DemoPlayOptionsMenu.gameObject.activeSelf)
        {
            MenuController.Instance.m_DemoPlayOptionsMenu.gameObject.SetActive(false);
        }

        // Stored so the menu can be reactivated when the browser closes; a non-null value also
        // marks the browser as open.
        menuBeforeFB = MenuController.Instance.CurrentMenu;
        menuBeforeFB.DeActivate();

        // The file browser should automatically start in the correct place
        MenuController.Instance.ShowFileBrowser();
    }

    /// <summary>
    /// Called when the browser closes without a choice; returns early unless this class opened it.
    /// </summary>
    public void NoAudioSelected()
    {
        if (!BGMbool)
            return;
        else
            BGMbool = false;

        // Activate the main menu we deactivated when opening FB
        if (menuBeforeFB)
            menuBeforeFB.Activate(true);

        menuBeforeFB = null;

        // Revert to the last opened dropdown value
        audioDropdown.value = dropdownValueBeforeFB;
        UpdateDropdownTexts();
    }

    public void AddNewAudio(string _srcFolder, string _filename)
    {
        // Activate the main menu we deactivated when opening FB
        if (menuBeforeFB)
            menuBeforeFB.Activate(true);

        menuBeforeFB = null;

        BGMbool = false;

        if (CopyAudio(_srcFolder, _filename))
        {
            string _path = Path.Combine(audioFolder, _filename);
            // Load it
            StartCoroutine(ILoadAudioClipFromPath(_path, (_clip) =>
            {
                if (_clip == null) return;
                AddAudioClip(_path, _clip);

                // Set the newly added audio as the selected one
                currentAudioDropdownValue = defaultAudios.Length + loadedAudios.Count;
                UpdateDropdownOptions();
            }));
        }
    }

    // Copy the audio into the app's data folder
    public bool CopyAudio(string _scrFolder, string _filename)
    {
        if (string.IsNullOrEmpty(_filename))
            return false;

        string _audioFolder = Path.Combine(Application.persistentDataPath, AUDIO_FOLDER);

        // Ensure the folder exists
        if (!Directory.Exists(_audioFolder))
            Directory.CreateDirectory(_audioFolder);

        string _srcPath = Path.Combine(_scrFolder, _filename);
        string _destPath = Path.Combine(_audioFolder, _filename);

        // Copy the file, overwriting if exists
        File.Copy(_srcPath, _destPath, true);

        return true;
    }

    /// <summary>
    /// loadedAudios is ordered oldest first and holds at most MAX_AUDIOS entries.
    /// </summary>
    private void AddAudioClip(string _path, AudioClip _clip)
    {
        LoadedAudio _existing = loadedAudios.Find(x => x.path == _path);
        // LoadedAudio is a struct, so IndexOf compares by value; with no match Find returns
        // default(LoadedAudio), which gives -1 unless a default entry is in the list.
        int _existingIndex = loadedAudios.IndexOf(_existing);

        // If this file has already been loaded then remove it so it is added again as the newest
        if (_existingIndex != -1)
        {
            loadedAudios.RemoveAt(_existingIndex);
        }

        // If there's no space left, remove the first one (the oldest)
        else if (loadedAudios.Count == MAX_AUDIOS)
        {
            string _oldestPath = loadedAudios[0].path;
            loadedAudios.RemoveAt(0);

            // Delete the removed file so we keep the storage clean
            File.Delete(_oldestPath);
        }

        // Add at the end (the newest)
        loadedAudios.Add(new LoadedAudio(_path, _clip));
    }
}
