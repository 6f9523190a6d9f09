/*
 * Sets the input field's keyboard navigation each frame, to Explicit or None, from a flag that
 * Return or keypad Enter toggles and Fieldselect sets directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization = UnityEngine.Localization;


public class Diorama_NameNavi : MonoBehaviour
{
    public InputField InputField;
    public Navigation nownavigation;

    public bool textselect;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            Fieldselectenter();
        }

        // navigation is a struct, so each branch edits a copy and assigns it back; editing the
        // copy alone would change nothing.
        if (textselect == true)
        {
            //カーソルしたとき文字数制限を表示させたままにする
            nownavigation = InputField.navigation;
            nownavigation.mode = Navigation.Mode.Explicit;
            InputField.navigation = nownavigation;
        }
        else
        {
            nownavigation = InputField.navigation;
            nownavigation.mode = Navigation.Mode.None;
            InputField.navigation = nownavigation;
        }
    }

    public void Fieldselect(bool flg)
    {
        textselect = flg;
    }

    public void Fieldselectenter()
    {
        textselect = !textselect;
    }

}
