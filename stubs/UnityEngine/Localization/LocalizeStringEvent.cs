// Stand-in for Unity Localization (UnityEngine.Localization.Components): the component that passes a localized string to OnUpdateString while enabled and again when the locale changes.
using System;
using UnityEngine.Events;
using UnityEngine.Localization.Events;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization.Events
{
    [Serializable]
    public class UnityEventString : UnityEvent<string>
    {
    }
}

namespace UnityEngine.Localization.Components
{
    public abstract class LocalizedMonoBehaviour : MonoBehaviour
    {
    }

    public class LocalizeStringEvent : LocalizedMonoBehaviour
    {
        [SerializeField] private LocalizedString m_StringReference = new LocalizedString();
        [SerializeField] private UnityEventString m_UpdateString = new UnityEventString();
        private bool m_Subscribed;

        public LocalizedString StringReference
        {
            get => m_StringReference;
            set
            {
                Unsubscribe();
                m_StringReference = value;
                if (isActiveAndEnabled)
                    Subscribe();
            }
        }

        public UnityEventString OnUpdateString
        {
            get => m_UpdateString;
            set => m_UpdateString = value;
        }

        public void RefreshString()
        {
            if (m_StringReference != null)
                UpdateString(m_StringReference.GetLocalizedString());
        }

        public void SetTable(TableReference tableReference)
        {
            if (m_StringReference == null)
                m_StringReference = new LocalizedString();
            m_StringReference.TableReference = tableReference;
            if (isActiveAndEnabled && !m_Subscribed)
                Subscribe();
        }

        public void SetEntry(string entryName)
        {
            if (m_StringReference == null)
                m_StringReference = new LocalizedString();
            m_StringReference.TableEntryReference = entryName;
            if (isActiveAndEnabled && !m_Subscribed)
                Subscribe();
        }

        protected virtual void UpdateString(string value)
        {
            m_UpdateString?.Invoke(value);
        }

        protected virtual void OnEnable()
        {
            Subscribe();
        }

        protected virtual void OnDisable()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            if (m_Subscribed || m_StringReference == null)
                return;
            m_Subscribed = true;
            m_StringReference.StringChanged += UpdateString;
        }

        private void Unsubscribe()
        {
            if (!m_Subscribed)
                return;
            m_Subscribed = false;
            if (m_StringReference != null)
                m_StringReference.StringChanged -= UpdateString;
        }
    }
}
