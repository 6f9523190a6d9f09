/*
 * Asset describing one helper guide as a list of sub-items. Each sub-item has a text key, four
 * alternative sprite sets chosen by preset, a GameObject name and a panel side.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "UIMenu", fileName = "UIMenuItem")]
public class HelperGuideUITemplate : ScriptableObject {
    public List<UISubMenuItem> uISubMenuItems;
}

[System.Serializable]
public class UISubMenuItem {
    public string subMenuTextString = "UI text string";
    /// <summary>
    /// BuildMenuItem uses sprites for preset 0 and the three replacement lists for presets 1, 2 and
    /// 3.
    /// </summary>
    public List<Sprite> sprites;
    public List<Sprite> replacementSprites;
    public List<Sprite> replacementSprites2;
    public List<Sprite> replacementSprites3;

    public string itemName = "GO name";
    public bool isPlaceItemOnLeft;
}
