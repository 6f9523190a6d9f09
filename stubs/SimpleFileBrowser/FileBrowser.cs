// Stand-in for the SimpleFileBrowser asset (a modified fork): a file dialog over the real file system.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleFileBrowser
{
    public class FileBrowser : MonoBehaviour
    {
        public enum PickMode
        {
            Files = 0,
            Folders = 1,
            FilesAndFolders = 2
        }

        public class Filter
        {
            public readonly string name;
            public readonly HashSet<string> extensions;
            public readonly string defaultExtension;

            internal Filter(string name)
            {
                this.name = name;
            }

            public Filter(string name, string extension)
                : this(name, new string[] { extension })
            {
            }

            public Filter(string name, params string[] extensions)
            {
                this.name = name;
                this.extensions = new HashSet<string>();
                foreach (string extension in extensions)
                {
                    if (string.IsNullOrEmpty(extension))
                        continue;
                    string lower = extension.ToLowerInvariant();
                    this.extensions.Add(lower);
                    if (defaultExtension == null)
                        defaultExtension = lower;
                }
            }

            public bool MatchesExtension(string fileName)
            {
                if (extensions == null)
                    return true;
                string lower = fileName.ToLowerInvariant();
                foreach (string extension in extensions)
                {
                    if (lower.EndsWith(extension, StringComparison.Ordinal))
                        return true;
                }
                return false;
            }

            public override string ToString()
            {
                if (extensions == null || extensions.Count == 0)
                    return name;
                return name + " (" + string.Join(", ", extensions) + ")";
            }
        }

        public delegate void OnSuccess(string[] paths);
        public delegate void OnCancel();

        public static event Action OnShowFileBrowser;
        public static event Action<List<FileBrowserItem>> OnRefreshList;
        public static event Action<Selectable> OnAddQuickLink;
        public static event Action<Selectable> OnAddFileItemLink;
        public static event Action<FileBrowserItem> OnPointerEnter;

        private const float ItemHeight = 30f;

        // Parts of the dialog. Any part left unassigned is built (with its button wired) when the
        // component wakes; parts assigned from outside are wired by whoever assigns them.
        public Text titleText;
        public InputField pathInputField;
        public Button backButton;
        public Button forwardButton;
        public Button upButton;
        public Dropdown filtersDropdown;
        public Transform quickLinksContainer;
        public ScrollRect filesScrollRect;
        public Transform filesContainer;
        public InputField filenameInputField;
        public Button submitButton;
        public Text submitButtonText;
        public Button cancelButton;
        public UISkin m_skin;

        public string m_currentPath = "";

        private static FileBrowser m_instance;

        private bool m_built;
        private bool m_isShown;
        private bool m_defaultQuickLinksAdded;
        private bool m_ignoreFilterChange;
        private PickMode m_pickMode = PickMode.Files;
        private bool m_allowMultiSelection;
        private OnSuccess m_onSuccess;
        private OnCancel m_onCancel;

        private readonly Filter m_allFilesFilter = new Filter("All Files (.*)");
        private readonly List<Filter> m_filters = new List<Filter>();
        private int m_filterIndex;
        private readonly HashSet<string> m_excludedExtensions = new HashSet<string>();

        private readonly List<FileBrowserItem> m_items = new List<FileBrowserItem>();
        private readonly List<FileBrowserQuickLink> m_quickLinks = new List<FileBrowserQuickLink>();
        private readonly Stack<string> m_backHistory = new Stack<string>();
        private readonly Stack<string> m_forwardHistory = new Stack<string>();
        private FileBrowserItem m_selectedItem;

        public static bool Success { get; private set; }
        public static string[] Result { get; private set; }

        public static bool IsOpen
        {
            get { return m_instance && m_instance.m_isShown && m_instance.gameObject.activeInHierarchy; }
        }

        public static FileBrowser Instance
        {
            get
            {
                if (!m_instance)
                {
                    // When no FileBrowser exists, this stub makes a bare, inactive object, and
                    // Build fills it with plain, unstyled parts that have no layout. The asset
                    // instead instantiates its canvas prefab from Resources.
                    m_instance = FindObjectOfType<FileBrowser>(true);
                    if (!m_instance)
                    {
                        GameObject go = new GameObject("FileBrowser", typeof(RectTransform));
                        DontDestroyOnLoad(go);
                        m_instance = go.AddComponent<FileBrowser>();
                        go.SetActive(false);
                    }
                }
                m_instance.Build();
                return m_instance;
            }
        }

        public static UISkin Skin
        {
            get { return Instance.m_skin; }
            set
            {
                Instance.m_skin = value;
                Instance.ApplySkin();
            }
        }

        public string CurrentPath
        {
            get { return m_currentPath; }
            set { SetPath(value, true); }
        }

        private void Awake()
        {
            if (!m_instance)
                m_instance = this;
            Build();
        }

        private void OnDestroy()
        {
            if (m_instance == this)
                m_instance = null;
        }

        public static bool ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode = PickMode.Files, bool allowMultiSelection = false, string initialPath = null, string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            return Instance.Show(onSuccess, onCancel, pickMode, allowMultiSelection, initialPath, initialFilename, title, loadButtonText);
        }

        public static IEnumerator WaitForLoadDialog(PickMode pickMode = PickMode.Files, bool allowMultiSelection = false, string initialPath = null, string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            ShowLoadDialog(null, null, pickMode, allowMultiSelection, initialPath, initialFilename, title, loadButtonText);
            return WaitWhileOpen();
        }

        public static void HideDialog(bool invokeCancelCallback = false)
        {
            if (!m_instance)
                return;
            if (invokeCancelCallback)
                m_instance.OnCancelButtonClicked();
            else
                m_instance.Hide();
        }

        public static void SetFilters(bool showAllFilesFilter, params Filter[] filters)
        {
            FileBrowser browser = Instance;
            browser.m_filters.Clear();
            if (showAllFilesFilter)
                browser.m_filters.Add(browser.m_allFilesFilter);
            if (filters != null)
            {
                foreach (Filter filter in filters)
                {
                    if (filter != null)
                        browser.m_filters.Add(filter);
                }
            }
            browser.m_filterIndex = 0;
            browser.UpdateFiltersDropdown();
            browser.RefreshIfShown();
        }

        public static bool SetDefaultFilter(string defaultExtension)
        {
            FileBrowser browser = Instance;
            if (string.IsNullOrEmpty(defaultExtension))
                return false;
            string lower = defaultExtension.ToLowerInvariant();
            if (!lower.StartsWith(".") && lower != "*")
                lower = "." + lower;
            for (int i = 0; i < browser.m_filters.Count; i++)
            {
                Filter filter = browser.m_filters[i];
                bool matches = filter.extensions == null ? (lower == ".*" || lower == "*") : filter.extensions.Contains(lower);
                if (matches)
                {
                    browser.m_filterIndex = i;
                    browser.UpdateFiltersDropdown();
                    browser.RefreshIfShown();
                    return true;
                }
            }
            return false;
        }

        public static void SetExcludedExtensions(params string[] excludedExtensions)
        {
            FileBrowser browser = Instance;
            browser.m_excludedExtensions.Clear();
            if (excludedExtensions != null)
            {
                foreach (string extension in excludedExtensions)
                {
                    if (!string.IsNullOrEmpty(extension))
                        browser.m_excludedExtensions.Add(extension.ToLowerInvariant());
                }
            }
            browser.RefreshIfShown();
        }

        public static bool AddQuickLink(string name, string path, Sprite icon = null)
        {
            FileBrowser browser = Instance;
            browser.AddDefaultQuickLinks();
            return browser.AddQuickLinkInternal(name, path, icon);
        }

        public void OnItemSelected(FileBrowserItem item, bool isDoubleClick = false)
        {
            if (item == null || !item.gameObject.activeInHierarchy)
                return;
            FileBrowserQuickLink quickLink = item as FileBrowserQuickLink;
            if (quickLink != null)
            {
                CurrentPath = quickLink.TargetPath;
                return;
            }
            if (isDoubleClick && item.IsDirectory)
            {
                CurrentPath = item.Path;
                return;
            }
            if (m_selectedItem != null && m_selectedItem != item)
                m_selectedItem.SetSelected(false);
            m_selectedItem = item;
            item.SetSelected(true);
            if (filenameInputField != null && (!item.IsDirectory || m_pickMode != PickMode.Files))
                filenameInputField.text = item.Name;
            if (isDoubleClick)
            {
                if (submitButton != null)
                    submitButton.onClick.Invoke();
                else
                    OnSubmitButtonClicked();
            }
        }

        public void OnSubmitButtonClicked()
        {
            List<string> names = ParseFilenames(filenameInputField != null ? filenameInputField.text : "");
            if (names.Count == 0)
            {
                if (m_pickMode != PickMode.Files && Directory.Exists(m_currentPath))
                    Finish(new string[] { m_currentPath });
                return;
            }
            List<string> result = new List<string>();
            foreach (string entryName in names)
            {
                string path = Path.IsPathRooted(entryName) ? entryName : Path.Combine(m_currentPath, entryName);
                if (File.Exists(path))
                {
                    if (m_pickMode == PickMode.Folders)
                        return;
                }
                else if (Directory.Exists(path))
                {
                    if (m_pickMode == PickMode.Files)
                    {
                        if (names.Count == 1)
                            CurrentPath = path;
                        return;
                    }
                }
                else
                {
                    return;
                }
                result.Add(Path.GetFullPath(path));
                if (!m_allowMultiSelection)
                    break;
            }
            Finish(result.ToArray());
        }

        public void OnCancelButtonClicked()
        {
            OnCancel onCancel = m_onCancel;
            Success = false;
            Result = null;
            Hide();
            if (onCancel != null)
                onCancel();
        }

        public void OnBackButtonPressed()
        {
            while (m_backHistory.Count > 0)
            {
                string path = m_backHistory.Pop();
                if (Directory.Exists(path))
                {
                    m_forwardHistory.Push(m_currentPath);
                    SetPath(path, false);
                    return;
                }
            }
        }

        public void OnForwardButtonPressed()
        {
            while (m_forwardHistory.Count > 0)
            {
                string path = m_forwardHistory.Pop();
                if (Directory.Exists(path))
                {
                    m_backHistory.Push(m_currentPath);
                    SetPath(path, false);
                    return;
                }
            }
        }

        public void OnUpButtonPressed()
        {
            if (string.IsNullOrEmpty(m_currentPath))
                return;
            DirectoryInfo parent = Directory.GetParent(Path.TrimEndingDirectorySeparator(m_currentPath));
            if (parent != null)
                CurrentPath = parent.FullName;
        }

        public void RefreshFiles()
        {
            if (m_selectedItem != null)
                m_selectedItem.SetSelected(false);
            m_selectedItem = null;

            List<FileSystemEntry> entries = ListEntries();
            for (int i = 0; i < entries.Count; i++)
            {
                FileBrowserItem item;
                if (i < m_items.Count)
                {
                    item = m_items[i];
                }
                else
                {
                    item = CreateItem<FileBrowserItem>(filesContainer);
                    m_items.Add(item);
                    OnAddFileItemLink?.Invoke(item.GetComponent<Selectable>());
                }
                item.gameObject.SetActive(true);
                item.SetFile(entries[i], i);
                item.transform.localPosition = new Vector3(0, -i * ItemHeight, 0);
            }
            for (int i = entries.Count; i < m_items.Count; i++)
            {
                m_items[i].SetSelected(false);
                m_items[i].gameObject.SetActive(false);
            }
            LinkNavigation(entries.Count);
            OnRefreshList?.Invoke(m_items);
        }

        internal void OnItemClicked(FileBrowserItem item)
        {
            // A click on an item that is already selected counts as a double click however long
            // ago the first click was. The asset only treats a click as a double click when the
            // second one comes within a short time of the first.
            bool secondClick = item.IsSelected && !(item is FileBrowserQuickLink);
            OnItemSelected(item, secondClick);
        }

        internal void OnItemPointerEnter(FileBrowserItem item)
        {
            OnPointerEnter?.Invoke(item);
        }

        private static IEnumerator WaitWhileOpen()
        {
            while (IsOpen)
                yield return null;
        }

        /// <summary>
        /// Calling this while a dialog is already shown is never refused: it replaces the callbacks
        /// and settings and returns true. The asset logs an error and returns false while a dialog
        /// is already open.
        /// </summary>
        private bool Show(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection, string initialPath, string initialFilename, string title, string loadButtonText)
        {
            Build();
            AddDefaultQuickLinks();
            m_onSuccess = onSuccess;
            m_onCancel = onCancel;
            m_pickMode = pickMode;
            m_allowMultiSelection = allowMultiSelection;
            Success = false;
            Result = null;
            if (titleText != null)
                titleText.text = title;
            if (submitButtonText != null)
                submitButtonText.text = loadButtonText;

            m_isShown = true;
            gameObject.SetActive(true);

            string startPath = null;
            if (!string.IsNullOrEmpty(initialPath) && Directory.Exists(initialPath))
                startPath = initialPath;
            else if (!string.IsNullOrEmpty(m_currentPath) && Directory.Exists(m_currentPath))
                startPath = m_currentPath;
            else
                startPath = HomePath();
            SetPath(startPath, false);
            if (filenameInputField != null)
                filenameInputField.text = initialFilename ?? "";
            ApplySkin();
            OnShowFileBrowser?.Invoke();
            return true;
        }

        private void Hide()
        {
            m_isShown = false;
            m_onSuccess = null;
            m_onCancel = null;
            gameObject.SetActive(false);
        }

        private void Finish(string[] paths)
        {
            OnSuccess onSuccess = m_onSuccess;
            Success = true;
            Result = paths;
            Hide();
            if (onSuccess != null)
                onSuccess(paths);
        }

        private void RefreshIfShown()
        {
            if (m_isShown && Directory.Exists(m_currentPath))
                RefreshFiles();
        }

        private void SetPath(string path, bool addToHistory)
        {
            if (string.IsNullOrEmpty(path))
                return;
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(path);
            }
            catch (Exception)
            {
                return;
            }
            if (fullPath.Length > 1)
                fullPath = Path.TrimEndingDirectorySeparator(fullPath);
            if (!Directory.Exists(fullPath))
            {
                if (pathInputField != null)
                    pathInputField.text = m_currentPath;
                return;
            }
            if (fullPath != m_currentPath)
            {
                if (addToHistory && !string.IsNullOrEmpty(m_currentPath))
                {
                    m_backHistory.Push(m_currentPath);
                    m_forwardHistory.Clear();
                }
                m_currentPath = fullPath;
                if (filenameInputField != null)
                    filenameInputField.text = "";
                if (filesContainer != null)
                    filesContainer.localPosition = Vector3.zero;
            }
            if (pathInputField != null)
                pathInputField.text = m_currentPath;
            RefreshFiles();
        }

        private List<FileSystemEntry> ListEntries()
        {
            List<FileSystemEntry> directories = new List<FileSystemEntry>();
            List<FileSystemEntry> files = new List<FileSystemEntry>();
            try
            {
                DirectoryInfo directory = new DirectoryInfo(m_currentPath);
                foreach (FileSystemInfo info in directory.EnumerateFileSystemInfos())
                {
                    // Names starting with a dot and entries with the Hidden attribute are always
                    // left out. This stub has no equivalent of the asset's ShowHiddenFiles switch
                    // for listing them.
                    if (info.Name.StartsWith(".") || (info.Attributes & FileAttributes.Hidden) != 0)
                        continue;
                    if (info is DirectoryInfo)
                        directories.Add(new FileSystemEntry(info));
                    else if (m_pickMode != PickMode.Folders && PassesFilter(info.Name))
                        files.Add(new FileSystemEntry(info));
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is System.Security.SecurityException)
            {
                Debug.LogWarning("FileBrowser: cannot list " + m_currentPath + ": " + e.Message);
            }
            Comparison<FileSystemEntry> byName = (a, b) =>
            {
                int result = string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
                return result != 0 ? result : string.CompareOrdinal(a.Name, b.Name);
            };
            directories.Sort(byName);
            files.Sort(byName);
            directories.AddRange(files);
            return directories;
        }

        private bool PassesFilter(string fileName)
        {
            string lower = fileName.ToLowerInvariant();
            foreach (string extension in m_excludedExtensions)
            {
                if (lower.EndsWith(extension, StringComparison.Ordinal))
                    return false;
            }
            if (m_filters.Count == 0)
                return true;
            return m_filters[Mathf.Clamp(m_filterIndex, 0, m_filters.Count - 1)].MatchesExtension(lower);
        }

        private static List<string> ParseFilenames(string text)
        {
            List<string> names = new List<string>();
            if (string.IsNullOrWhiteSpace(text))
                return names;
            if (text.IndexOf('"') < 0)
            {
                names.Add(text.Trim());
                return names;
            }
            int start = -1;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '"')
                    continue;
                if (start < 0)
                {
                    start = i + 1;
                }
                else
                {
                    string entryName = text.Substring(start, i - start).Trim();
                    if (entryName.Length > 0)
                        names.Add(entryName);
                    start = -1;
                }
            }
            return names;
        }

        private void AddDefaultQuickLinks()
        {
            if (m_defaultQuickLinksAdded)
                return;
            m_defaultQuickLinksAdded = true;
            // Only two default quick links are made: Home, and the root of the home path. The
            // asset's defaults also include links for drives and user folders such as Desktop and
            // Documents.
            string home = HomePath();
            AddQuickLinkInternal("Home", home, null);
            string root = Path.GetPathRoot(home);
            if (!string.IsNullOrEmpty(root))
                AddQuickLinkInternal("Computer", root, null);
        }

        private bool AddQuickLinkInternal(string linkName, string path, Sprite icon)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(path);
            }
            catch (Exception)
            {
                return false;
            }
            if (fullPath.Length > 1)
                fullPath = Path.TrimEndingDirectorySeparator(fullPath);
            if (!Directory.Exists(fullPath))
                return false;
            foreach (FileBrowserQuickLink existing in m_quickLinks)
            {
                if (existing.TargetPath == fullPath)
                    return false;
            }
            FileBrowserQuickLink quickLink = CreateItem<FileBrowserQuickLink>(quickLinksContainer);
            quickLink.SetQuickLink(linkName, fullPath, icon, m_quickLinks.Count);
            quickLink.transform.localPosition = new Vector3(0, -m_quickLinks.Count * ItemHeight, 0);
            m_quickLinks.Add(quickLink);
            OnAddQuickLink?.Invoke(quickLink.GetComponent<Selectable>());
            LinkNavigation(ActiveItemCount());
            return true;
        }

        private int ActiveItemCount()
        {
            int count = 0;
            while (count < m_items.Count && m_items[count].gameObject.activeSelf)
                count++;
            return count;
        }

        private void LinkNavigation(int itemCount)
        {
            Selectable firstQuickLink = m_quickLinks.Count > 0 ? m_quickLinks[0].GetComponent<Selectable>() : null;
            Selectable firstItem = itemCount > 0 ? m_items[0].GetComponent<Selectable>() : null;
            for (int i = 0; i < itemCount; i++)
            {
                Navigation navigation = new Navigation();
                navigation.mode = Navigation.Mode.Explicit;
                navigation.selectOnUp = i > 0 ? m_items[i - 1].GetComponent<Selectable>() : null;
                navigation.selectOnDown = i < itemCount - 1 ? m_items[i + 1].GetComponent<Selectable>() : null;
                navigation.selectOnLeft = firstQuickLink;
                navigation.selectOnRight = filtersDropdown;
                m_items[i].GetComponent<Selectable>().navigation = navigation;
            }
            for (int i = 0; i < m_quickLinks.Count; i++)
            {
                Navigation navigation = new Navigation();
                navigation.mode = Navigation.Mode.Explicit;
                navigation.selectOnUp = i > 0 ? m_quickLinks[i - 1].GetComponent<Selectable>() : null;
                navigation.selectOnDown = i < m_quickLinks.Count - 1 ? m_quickLinks[i + 1].GetComponent<Selectable>() : null;
                navigation.selectOnRight = firstItem;
                m_quickLinks[i].GetComponent<Selectable>().navigation = navigation;
            }
        }

        private void UpdateFiltersDropdown()
        {
            if (filtersDropdown == null)
                return;
            m_ignoreFilterChange = true;
            filtersDropdown.ClearOptions();
            List<string> options = new List<string>();
            foreach (Filter filter in m_filters)
                options.Add(filter.ToString());
            filtersDropdown.AddOptions(options);
            filtersDropdown.value = m_filterIndex;
            m_ignoreFilterChange = false;
        }

        private void OnFilterChanged(int index)
        {
            if (m_ignoreFilterChange)
                return;
            m_filterIndex = index;
            RefreshIfShown();
        }

        private void OnPathEdited(string path)
        {
            CurrentPath = path;
        }

        /// <summary>
        /// Only the skin's Font is applied, and only to Text components. The asset's UISkin also
        /// sets colours and sprites throughout the dialog.
        /// </summary>
        private void ApplySkin()
        {
            if (m_skin == null || m_skin.Font == null)
                return;
            foreach (Text text in GetComponentsInChildren<Text>(true))
                text.font = m_skin.Font;
        }

        private static string HomePath()
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (string.IsNullOrEmpty(home) || !Directory.Exists(home))
                home = Directory.GetCurrentDirectory();
            return home;
        }

        private void Build()
        {
            if (m_built)
                return;
            m_built = true;
            if (titleText == null)
                titleText = CreateText(transform, "Title", "");
            if (pathInputField == null)
            {
                pathInputField = CreateInputField(transform, "Path");
                pathInputField.onEndEdit.AddListener(OnPathEdited);
            }
            if (backButton == null)
            {
                backButton = CreateButton(transform, "BackButton", "<");
                backButton.onClick.AddListener(OnBackButtonPressed);
            }
            if (forwardButton == null)
            {
                forwardButton = CreateButton(transform, "ForwardButton", ">");
                forwardButton.onClick.AddListener(OnForwardButtonPressed);
            }
            if (upButton == null)
            {
                upButton = CreateButton(transform, "UpButton", "^");
                upButton.onClick.AddListener(OnUpButtonPressed);
            }
            if (filtersDropdown == null)
            {
                filtersDropdown = CreateChild(transform, "Filters").AddComponent<Dropdown>();
                filtersDropdown.onValueChanged.AddListener(OnFilterChanged);
            }
            if (quickLinksContainer == null)
                quickLinksContainer = CreateChild(transform, "QuickLinks").transform;
            if (filesScrollRect == null)
                filesScrollRect = CreateChild(transform, "FilesView").AddComponent<ScrollRect>();
            if (filesContainer == null)
                filesContainer = filesScrollRect.content != null ? filesScrollRect.content : CreateChild(filesScrollRect.transform, "Files").transform;
            if (filesScrollRect.content == null)
                filesScrollRect.content = filesContainer as RectTransform;
            if (filenameInputField == null)
                filenameInputField = CreateInputField(transform, "Filename");
            if (submitButton == null)
            {
                submitButton = CreateButton(transform, "SubmitButton", "Select");
                submitButton.onClick.AddListener(OnSubmitButtonClicked);
            }
            if (submitButtonText == null)
                submitButtonText = submitButton.GetComponentInChildren<Text>(true);
            if (cancelButton == null)
            {
                cancelButton = CreateButton(transform, "CancelButton", "Cancel");
                cancelButton.onClick.AddListener(OnCancelButtonClicked);
            }
            // The bottom row, left to right: the filters, Submit, Cancel.
            LinkRow(filtersDropdown, submitButton, cancelButton);
            UpdateFiltersDropdown();
        }

        private static void LinkRow(params Selectable[] row)
        {
            for (int i = 0; i < row.Length; i++)
            {
                Navigation navigation = new Navigation();
                navigation.mode = Navigation.Mode.Explicit;
                navigation.selectOnLeft = i > 0 ? row[i - 1] : null;
                navigation.selectOnRight = i < row.Length - 1 ? row[i + 1] : null;
                row[i].navigation = navigation;
            }
        }

        private T CreateItem<T>(Transform parent) where T : FileBrowserItem
        {
            GameObject go = CreateChild(parent, "Item");
            Image image = go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            button.targetGraphic = image;
            Text text = CreateText(go.transform, "Name", "");
            if (m_skin != null && m_skin.Font != null)
                text.font = m_skin.Font;
            T item = go.AddComponent<T>();
            item.Initialize(this, image, text);
            return item;
        }

        private static GameObject CreateChild(Transform parent, string childName)
        {
            GameObject go = new GameObject(childName, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        private static Text CreateText(Transform parent, string childName, string value)
        {
            Text text = CreateChild(parent, childName).AddComponent<Text>();
            text.text = value;
            return text;
        }

        private static Button CreateButton(Transform parent, string childName, string label)
        {
            GameObject go = CreateChild(parent, childName);
            Image image = go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            button.targetGraphic = image;
            CreateText(go.transform, "Text", label);
            return button;
        }

        private static InputField CreateInputField(Transform parent, string childName)
        {
            GameObject go = CreateChild(parent, childName);
            Image image = go.AddComponent<Image>();
            InputField inputField = go.AddComponent<InputField>();
            inputField.targetGraphic = image;
            return inputField;
        }
    }
}
