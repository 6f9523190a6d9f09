/*
 * Forwards begin-drag, drag, end-drag and scroll events to the nearest ScrollRect on this object
 * or its parents. Because this object handles these events itself, they would otherwise stop here,
 * and the enclosing list could not be dragged or scrolled over it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace SRDPlayer.Utils
{
    public class PassEventToScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        private ScrollRect scrollRect;
        void Awake()
        {
            // Looked up once in Awake, and if none is found every handler drops the event.
            scrollRect = GetComponentInParent<ScrollRect>();
        }
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (scrollRect)
            {
                scrollRect.OnBeginDrag(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (scrollRect)
            {
                scrollRect.OnDrag(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (scrollRect)
            {
                scrollRect.OnEndDrag(eventData);
            }
        }

        public void OnScroll(PointerEventData eventData)
        {
            if (scrollRect)
            {
                scrollRect.OnScroll(eventData);
            }
        }
    }
}
