// Stand-in for the Unity engine (UnityEngine.UI): InputField, keeping its text and focus, taking typed text and raising its events.
// InputFieldBase holds what InputField and TMPro's TMP_InputField share.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : InputFieldBase
    {
    }

    public class InputFieldBase : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        private bool m_AllowInput;
        private bool m_SelectAll;
        private bool m_ShouldActivateNextUpdate;

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public bool isFocused => m_AllowInput;

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        private void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_Text == value)
            {
                return;
            }
            m_Text = value;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable() && !m_AllowInput)
            {
                m_AllowInput = true;
                // Focus selects the whole text (onFocusSelectAll), so the first typed character replaces it.
                m_SelectAll = true;
            }
        }

        public void DeactivateInputField(bool preserveSelection = false)
        {
            if (!m_AllowInput)
            {
                return;
            }
            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        // Typed text while focused, a character at a time at the end of the text, as the keyboard's characters arrive.
        internal void Type(string input)
        {
            foreach (char c in input)
            {
                SetText(m_SelectAll ? c.ToString() : m_Text + c, true);
                m_SelectAll = false;
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        // A press on the field selects it whatever its navigation mode, which focuses it (OnSelect).
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ActivateInputField();
            }
        }

        // Submit on the selected field focuses it on the next update; Enter while it has the focus ends the edit (OnUpdateSelected).
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            if (!isFocused)
            {
                m_ShouldActivateNextUpdate = true;
            }
        }

        protected virtual void LateUpdate()
        {
            if (m_ShouldActivateNextUpdate)
            {
                m_ShouldActivateNextUpdate = false;
                ActivateInputField();
            }
        }

        // The keys reach the focused field here (the input module's update of the selected object): Enter ends the edit.
        // A focused field uses the event, so the module sends no move or submit while it is being typed in.
        public virtual void OnUpdateSelected(BaseEventData eventData)
        {
            if (!isFocused)
            {
                return;
            }
            var keyboard = InputSystem.Keyboard.current;
            if (keyboard != null && (keyboard[InputSystem.Key.Enter].wasPressedThisFrame || keyboard[InputSystem.Key.NumpadEnter].wasPressedThisFrame))
            {
                DeactivateInputField();
            }
            eventData.Use();
        }
    }
}
