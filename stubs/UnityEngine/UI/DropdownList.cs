// Stand-in for the Unity engine (UnityEngine.UI): the open list of a Dropdown or TMP_Dropdown, a copy of its template with one Toggle item an option, so a click or a submit on an item picks it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    internal sealed class DropdownItem : MonoBehaviour, ICancelHandler
    {
        internal Action onCancel;

        public void OnCancel(BaseEventData eventData)
        {
            onCancel?.Invoke();
        }
    }

    internal static class DropdownList
    {
        internal const float ItemHeight = 20f;

        // Builds "Dropdown List/Item i: text" under the dropdown, a copy of its template (with what the template carries), items
        // linked up and down to each other only, selects the current item and returns the list object.
        internal static GameObject Create<TLabel>(Selectable owner, RectTransform template, IList<string> labels, int selected, Action<string, TLabel> setLabel, Action<int> onPick, Action onCancel)
            where TLabel : Component
        {
            var list = template != null ? Object.Instantiate(template.gameObject, owner.transform, false) : new GameObject("Dropdown List", typeof(RectTransform));
            list.name = "Dropdown List";
            list.transform.SetParent(owner.transform, false);
            list.transform.localPosition = new Vector3(0f, -ItemHeight, 0f);
            list.SetActive(true);
            Toggle current = null;
            Toggle previous = null;
            for (int i = 0; i < labels.Count; i++)
            {
                int index = i;
                var item = new GameObject("Item " + i + ": " + labels[i], typeof(RectTransform));
                item.transform.SetParent(list.transform, false);
                item.transform.localPosition = new Vector3(0f, -ItemHeight * i, 0f);
                var toggle = item.AddComponent<Toggle>();
                toggle.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = previous };
                if (previous != null)
                {
                    var nav = previous.navigation;
                    nav.selectOnDown = toggle;
                    previous.navigation = nav;
                }
                previous = toggle;
                toggle.SetIsOnWithoutNotify(i == selected);
                item.AddComponent<DropdownItem>().onCancel = onCancel;
                var label = new GameObject("Item Label", typeof(RectTransform));
                label.transform.SetParent(item.transform, false);
                setLabel(labels[i], label.AddComponent<TLabel>());
                toggle.onValueChanged.AddListener(on => onPick(index));
                if (i == selected)
                {
                    current = toggle;
                }
            }
            if (current != null)
            {
                current.Select();
            }
            return list;
        }

        internal static void Destroy(GameObject list, Selectable owner)
        {
            if (list == null)
            {
                return;
            }
            var es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject != null && es.currentSelectedGameObject.transform.IsChildOf(list.transform))
            {
                owner.Select();
            }
            list.SetActive(false);
            Object.Destroy(list);
        }
    }
}
