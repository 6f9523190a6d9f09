/*
 * Inspector-configured UI element that its owner turns on and off, optionally swapping a label's
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UISet
{
    [SerializeField] private GameObject go;

    [SerializeField] private bool disableOnDeactive = true;

    [Space(10)]
    [SerializeField] private bool changeText = false;
    [SerializeField] private Text text;
    [SerializeField] private string textOnLightMenuActive = "";
    [SerializeField] private string textOnLightMenuInActivate = "";

    internal void Activate()
    {
        if(changeText) text.text = textOnLightMenuActive;
        // A missing object pauses the editor through Debug.Break instead of being activated.
        if (go) go.SetActive(true);
        else Debug.Break();
    }

    internal void Deactivate()
    {
        if(changeText) text.text = textOnLightMenuInActivate;

        // Resetting Rotate button
        if (go.name == "Rotate")
        {
            // An object named Rotate has every child CanvasRenderer tinted white when it is
            // deactivated.
            var graphics = go.GetComponentsInChildren<CanvasRenderer>();
            foreach (var b in graphics)
            { 
                b.SetColor(Color.white);
            }
        }

        if (disableOnDeactive) go.SetActive(false);
    }
}
