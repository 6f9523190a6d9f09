/*
 * Pointer-driven UI button. On pointer enter it tweens its RectTransform's local Z to
 * −extrusionDiff with DOTween and applies the highlight colour to every HighlightElement. On exit
 * or click it tweens Z back to 0 and restores colours, and a left click then invokes
 * onButtonDownEvent. Each HighlightElement records its restore colour once, in Start, through
 * SetNormalColor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.Events;

public class InteractableButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [Serializable]
    public class HighlightElement
    {
        public GameObject[] m_UIElementGameObjects;
        Color mNormalColor;
        public Color m_HighlightColor = Color.white;
        public Color newColor;
        /// <summary>
        /// mNormalColor ends as the colour of the first Image in the array, because the loop breaks
        /// there. If there is no Image, it takes the colour of the last TextMeshProUGUI. That
        /// single colour is later applied to every Image in the element.
        /// </summary>
        public void SetNormalColor()
        {
            newColor = TextController.Instance.currentColor;
            foreach (var UIGameObj in m_UIElementGameObjects)
            {
                if (UIGameObj.GetComponent<Image>())
                {
                    mNormalColor = UIGameObj.GetComponent<Image>().color;
                    break;
                }

                if (UIGameObj.GetComponent<TMPro.TextMeshProUGUI>())
                {
                    mNormalColor = UIGameObj.GetComponent<TMPro.TextMeshProUGUI>().color;
                    continue;
                }
            }
        }

        public void Highlight()
        {
            foreach (var UIGameObj in m_UIElementGameObjects)
            {
                // An object that has both an Image and a TextMeshProUGUI has only its Image
                // changed, because of the continue.
                if (UIGameObj.GetComponent<Image>())
                {
                    UIGameObj.GetComponent<Image>().color = m_HighlightColor;
                    continue;
                }

                if (UIGameObj.GetComponent<TMPro.TextMeshProUGUI>())
                {
                    UIGameObj.GetComponent<TMPro.TextMeshProUGUI>().color = m_HighlightColor;
                    continue;
                }
            }
        }
        /// <summary>
        /// Images return to mNormalColor captured in Start. Text instead takes whatever
        /// TextController.Instance.currentColor holds at the moment of de-highlighting.
        /// </summary>
        public void DeHighlight()
        {
            newColor = TextController.Instance.currentColor;
            foreach (var UIGameObj in m_UIElementGameObjects)
            {
                if (UIGameObj.GetComponent<Image>())
                {
                    UIGameObj.GetComponent<Image>().color = mNormalColor;
                    continue;
                }

                if (UIGameObj.GetComponent<TMPro.TextMeshProUGUI>())
                {
                    UIGameObj.GetComponent<TMPro.TextMeshProUGUI>().color = newColor;
                    continue;
                }
            }
        }
    }
    public HighlightElement[] highlightElements;//<! The individal elements that need to be highlighted. These can contain deeper game objects as well
    public float extrusionDiff = 50;//<! The extrusion amount for this button
    public float extrusionDuration = 1;//<! The extension time used to extrude the button
    public UnityEvent onButtonDownEvent;//<! pointerclick calls this function
    private void Start()
    {
        foreach (var element in highlightElements)
        {
            element.SetNormalColor();
        }
    }
    private void ResetToNormal()
    {
        var parent = gameObject.GetComponent<RectTransform>();
        parent.DOLocalMoveZ(0, extrusionDuration).SetEase(Ease.InOutElastic);
        foreach (var element in highlightElements)
        {
            element.DeHighlight();
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        var parent = gameObject.GetComponent<RectTransform>();
        parent.DOLocalMoveZ(-extrusionDiff, extrusionDuration).SetEase(Ease.InOutElastic);
        foreach (var element in highlightElements)
        {
            element.Highlight();
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        ResetToNormal();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The reset happens for any button, but only a left click fires onButtonDownEvent, after
        // the return tween has started.
        ResetToNormal();
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onButtonDownEvent.Invoke();
        }
    }
}
