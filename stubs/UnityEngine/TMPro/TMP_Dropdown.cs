// Stand-in for TextMesh Pro (TMPro): TMP_Dropdown, keeping its options and value and raising onValueChanged; Show opens a list of items that a click or a submit picks.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : DropdownBase<TMP_Text, TextMeshProUGUI>
    {
        protected override void SetText(TMP_Text text, string value)
        {
            text.text = value;
        }
    }
}
