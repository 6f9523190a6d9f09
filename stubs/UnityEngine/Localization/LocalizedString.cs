// Stand-in for Unity Localization (UnityEngine.Localization): a reference to a localized string, following the selected locale.
using System;
using System.Collections.Generic;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        public delegate void ChangeHandler(string value);

        [SerializeField] private TableReference m_TableReference;
        [SerializeField] private TableEntryReference m_TableEntryReference;
        private ChangeHandler m_StringChanged;

        public LocalizedString()
        {
        }

        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            m_TableReference = tableReference;
            m_TableEntryReference = entryReference;
        }

        public TableReference TableReference
        {
            get => m_TableReference;
            set
            {
                m_TableReference = value;
                RefreshString();
            }
        }

        public TableEntryReference TableEntryReference
        {
            get => m_TableEntryReference;
            set
            {
                m_TableEntryReference = value;
                RefreshString();
            }
        }

        public IList<object> Arguments { get; set; }

        /// <summary>
        /// Only names count here, so an entry given only by KeyId is empty; Unity also accepts key
        /// ids and table GUIDs.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(m_TableReference.TableCollectionName) || string.IsNullOrEmpty(m_TableEntryReference.Key);

        public void SetReference(TableReference table, TableEntryReference entry)
        {
            m_TableReference = table;
            m_TableEntryReference = entry;
            RefreshString();
        }

        public string GetLocalizedString()
        {
            return LocalizationSettings.StringDatabase.GetLocalizedString(m_TableReference, m_TableEntryReference, Arguments);
        }

        public string GetLocalizedString(params object[] arguments)
        {
            if (arguments == null || arguments.Length == 0)
                return GetLocalizedString();
            return LocalizationSettings.StringDatabase.GetLocalizedString(m_TableReference, m_TableEntryReference, arguments);
        }

        public event ChangeHandler StringChanged
        {
            add
            {
                if (m_StringChanged == null)
                    LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
                m_StringChanged += value;
                if (!IsEmpty)
                    value?.Invoke(GetLocalizedString());
            }
            remove
            {
                m_StringChanged -= value;
                if (m_StringChanged == null)
                    LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
            }
        }

        private void OnLocaleChanged(Locale locale)
        {
            RefreshString();
        }

        public bool RefreshString()
        {
            if (m_StringChanged == null || IsEmpty)
                return false;
            m_StringChanged.Invoke(GetLocalizedString());
            return true;
        }

        public override string ToString()
        {
            return "[" + m_TableReference.TableCollectionName + "]" + m_TableEntryReference.Key;
        }
    }
}
