// Stand-in for the Unity engine (UnityEngine.UI): Dropdown, keeping its options and value and raising onValueChanged; Show opens a list of items that a click or a submit picks.
// DropdownBase holds what Dropdown and TMPro's TMP_Dropdown share; they differ only in their text types.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : DropdownBase<Text, Text>
    {
        protected override void SetText(Text text, string value)
        {
            text.text = value;
        }
    }

    public abstract class DropdownBase<TCaption, TLabel> : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
        where TCaption : Component where TLabel : TCaption
    {
        /// <summary>
        /// Options carry only text. Unity's OptionData also holds an image, which RefreshShownValue
        /// there puts into a caption image.
        /// </summary>
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text { get { return m_Text; } set { m_Text = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private RectTransform m_Template;
        [SerializeField] private TCaption m_CaptionText;
        [SerializeField] private int m_Value;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        private GameObject m_Dropdown;

        public RectTransform template { get { return m_Template; } set { m_Template = value; } }
        public TCaption captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public List<OptionData> options
        {
            get { return m_Options; }
            set
            {
                m_Options = value;
                RefreshShownValue();
            }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        private void Set(int value, bool sendCallback = true)
        {
            if (value == m_Value || m_Options.Count == 0)
            {
                return;
            }
            m_Value = Math.Clamp(value, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                SetText(m_CaptionText, m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "");
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (var option in options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_Dropdown != null)
            {
                return;
            }
            var labels = new List<string>();
            foreach (var option in m_Options)
            {
                labels.Add(option.text ?? "");
            }
            m_Dropdown = DropdownList.Create<TLabel>(this, m_Template, labels, m_Value, (s, t) => SetText(t, s), OnSelectItem, Hide);
        }

        protected abstract void SetText(TCaption text, string value);

        private void OnSelectItem(int index)
        {
            value = index;
            Hide();
        }

        public void Hide()
        {
            var list = m_Dropdown;
            m_Dropdown = null;
            DropdownList.Destroy(list, this);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Show();
        }

        public virtual void OnCancel(BaseEventData eventData)
        {
            Hide();
        }
    }
}
