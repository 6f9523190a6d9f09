/*
 * Tints every image in m_images with the highlight color while the object is selected by keyboard
 * or controller, or hovered by the pointer, and restores the normal color on deselect or pointer
 * exit. Selection and hover are not tracked separately, so moving the pointer away resets the
 * color even while the object is still selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderHighlight : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField]
    private Color m_normalColor = new Color32(224,224,224,255);

    [SerializeField]
    private Color m_highlightColor = new Color32(61, 152, 255, 255);

    [SerializeField]
    private Image[] m_images;

    public void OnSelect(BaseEventData _eventData) {
        for (int i = 0; i < m_images.Length; i++) {
            m_images[i].color = m_highlightColor;
        }
    }
    public void OnDeselect(BaseEventData _eventData) {
        for (int i = 0; i < m_images.Length; i++) {
            m_images[i].color = m_normalColor;
        }
    }
    public void OnPointerEnter(PointerEventData _eventData) {
        for (int i = 0; i < m_images.Length; i++) {
            m_images[i].color = m_highlightColor;
        }
    }
    public void OnPointerExit(PointerEventData _eventData) {
        for (int i = 0; i < m_images.Length; i++) {
            m_images[i].color = m_normalColor;
        }
    }
}
