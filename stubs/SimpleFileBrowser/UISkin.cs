// Stand-in for the SimpleFileBrowser asset (a modified fork): the dialog's skin (font and item colours).
using UnityEngine;

namespace SimpleFileBrowser
{
    /// <summary>
    /// Holds the font and the three row background colours that FileBrowserItem reads, with
    /// defaults equal to its fallback colours.
    /// </summary>
    public class UISkin : ScriptableObject
    {
        [SerializeField]
        private Font m_Font;
        [SerializeField]
        private Color m_FileNormalBackgroundColor = new Color(1f, 1f, 1f, 0f);
        [SerializeField]
        private Color m_FileHighlightedBackgroundColor = new Color(0.8f, 0.9f, 1f, 1f);
        [SerializeField]
        private Color m_FileSelectedBackgroundColor = new Color(0.4f, 0.6f, 0.9f, 1f);

        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public Color FileNormalBackgroundColor
        {
            get { return m_FileNormalBackgroundColor; }
            set { m_FileNormalBackgroundColor = value; }
        }

        public Color FileHighlightedBackgroundColor
        {
            get { return m_FileHighlightedBackgroundColor; }
            set { m_FileHighlightedBackgroundColor = value; }
        }

        public Color FileSelectedBackgroundColor
        {
            get { return m_FileSelectedBackgroundColor; }
            set { m_FileSelectedBackgroundColor = value; }
        }
    }
}
