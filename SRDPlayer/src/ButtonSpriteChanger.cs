/*
 * Every frame, shows the enabled sprite while the button is interactable and the disabled sprite
 * otherwise, so the image follows the button's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSpriteChanger : MonoBehaviour
{
    public Button myButton;
    public Image myImage;
    public Sprite enabledSprite;
    public Sprite disabledSprite;

    void EnableAfter()
    {
        myButton.interactable = false;
    }

    private void Update()
    {
        if (myButton.interactable)
        {
            myImage.sprite = enabledSprite;
            return;
        }
        else
        {
            myImage.sprite = disabledSprite;
            return;
        }
    }
}
