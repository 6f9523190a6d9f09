/*
 * Relays selection events to a UI_Highlight: selecting this object calls Highlight and deselecting
 * it calls DeHighlight. Without an assigned m_uiHighlight, both events are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SRDPlayer.Utils
{
    public class UIHighlighterEvents : MonoBehaviour, ISelectHandler, IDeselectHandler
    {
        [SerializeField]
        private UI_Highlight m_uiHighlight;

        public void OnSelect(BaseEventData eventData)
        {
            if (m_uiHighlight)
            {
                m_uiHighlight.Highlight();
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (m_uiHighlight)
            {
                m_uiHighlight.DeHighlight();
            }
        }
    }
}
