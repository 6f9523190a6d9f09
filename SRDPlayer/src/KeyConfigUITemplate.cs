/*
 * Asset listing the rows of one key-config preset, each row with a title, a subtitle and its icon
 * sprites.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "KeyConfigUIMenu", fileName = "KeyConfigUIMenuItem")]
public class KeyConfigUITemplate : ScriptableObject {
    public List<KeyConfigSubMenuItem> KeyConfigUIMenuItems;
}

[System.Serializable]
public class KeyConfigSubMenuItem {
    public string titleValue = "UI text string";
    public string subtitleValue = "GO name";
    public Sprite[] icons = null;
}
