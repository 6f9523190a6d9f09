/*
 * Pairs a file extension string with its Toggle component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtensionToggle : MonoBehaviour
{
    public string extension;
    public Toggle toggle;

    void Reset()
    {
        // Runs when the component is reset in the editor.
        toggle = gameObject.GetComponent<Toggle>();
    }
}
