/*
 * Forces a configured TextMeshPro font onto the listed UI and world-space texts every frame, so a
 * font changed elsewhere is set back on the next Update.
 */
using TMPro;
using UnityEngine;

namespace SRDPlayer.Utils
{
    /// <summary>
    /// Description:
    /// To be reused everywhere.
    /// </summary>
    public class OverrideFont : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI[] m_uiTexts;
        [SerializeField]
        private TextMeshPro[] m_texts;
        [SerializeField]
        private TMP_FontAsset m_font;
        private void Update()
        {
            foreach (TextMeshProUGUI text in m_uiTexts)
            {
                // Null entries and a missing font are skipped, and the inequality check avoids
                // reassigning a font that already matches.
                if (text != null && m_font != null && text.font != m_font)
                {
                    text.font = m_font;
                }
            }

            foreach (TextMeshPro text in m_texts)
            {
                if (text != null && m_font != null && text.font != m_font)
                {
                    text.font = m_font;
                }
            }
        }
    }
}
