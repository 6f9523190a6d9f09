// Stand-in for the SimpleFileBrowser asset (a modified fork): one row of the file list (click to select, click again to open or submit).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SimpleFileBrowser
{
    /// <summary>
    /// A row of the file list that passes clicks and pointer entry to its browser, if one is set,
    /// and tints its background. Selected takes precedence over highlighted, which takes precedence
    /// over normal. Without a browser or skin it falls back to fixed colours.
    /// </summary>
    public class FileBrowserItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
    {
        protected FileBrowser fileBrowser;

        public Image background;
        public Text nameText;

        public string Name { get; protected set; }
        public string Path { get; protected set; }
        public bool IsDirectory { get; protected set; }
        public int Position { get; protected set; }
        public bool IsSelected { get; private set; }
        public bool IsHighlighted { get; private set; }

        internal void Initialize(FileBrowser browser, Image backgroundImage, Text text)
        {
            fileBrowser = browser;
            background = backgroundImage;
            nameText = text;
        }

        internal void SetFile(FileSystemEntry entry, int position)
        {
            SetEntry(entry.Name, entry.Path, entry.IsDirectory, position);
        }

        protected void SetEntry(string entryName, string entryPath, bool isDirectory, int position)
        {
            Name = entryName;
            Path = entryPath;
            IsDirectory = isDirectory;
            Position = position;
            gameObject.name = entryName;
            if (nameText != null)
                nameText.text = entryName;
            IsSelected = false;
            IsHighlighted = false;
            UpdateBackground();
        }

        public void SetSelected(bool isSelected)
        {
            IsSelected = isSelected;
            UpdateBackground();
        }

        public void Highlight()
        {
            IsHighlighted = true;
            UpdateBackground();
        }

        public void DeHighlight()
        {
            IsHighlighted = false;
            UpdateBackground();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (fileBrowser != null)
                fileBrowser.OnItemClicked(this);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (fileBrowser != null)
                fileBrowser.OnItemPointerEnter(this);
        }

        private void UpdateBackground()
        {
            if (background == null)
                return;
            UISkin skin = fileBrowser != null ? fileBrowser.m_skin : null;
            if (IsSelected)
                background.color = skin != null ? skin.FileSelectedBackgroundColor : new Color(0.4f, 0.6f, 0.9f, 1f);
            else if (IsHighlighted)
                background.color = skin != null ? skin.FileHighlightedBackgroundColor : new Color(0.8f, 0.9f, 1f, 1f);
            else
                background.color = skin != null ? skin.FileNormalBackgroundColor : new Color(1f, 1f, 1f, 0f);
        }
    }
}
