/*
 * Holds a key-config row's title, subtitle, icon template and icon parent for the builder to fill.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KeyConfigItemData : MonoBehaviour {

    public TextMeshProUGUI _titleText;
    public TextMeshProUGUI _subtitleText;

    public Image _image;
    public Transform _imageParent;
}
