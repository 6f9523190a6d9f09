// Stand-in for Unity Localization (UnityEngine.Localization.Tables): references to a string table and to an entry in it.
using System;

namespace UnityEngine.Localization.Tables
{
    [Serializable]
    public struct TableReference
    {
        [SerializeField] private string m_TableCollectionName;

        public string TableCollectionName => m_TableCollectionName;

        /// <summary>
        /// Only a table name is supported here, whereas Unity's TableReference can also be made
        /// from a table GUID.
        /// </summary>
        public static implicit operator TableReference(string tableCollectionName)
        {
            return new TableReference { m_TableCollectionName = tableCollectionName };
        }

        public override string ToString()
        {
            return "TableReference(" + m_TableCollectionName + ")";
        }
    }

    [Serializable]
    public struct TableEntryReference
    {
        [SerializeField] private string m_Key;
        [SerializeField] private long m_KeyId;

        public string Key => m_Key;
        public long KeyId => m_KeyId;

        public static implicit operator TableEntryReference(string key)
        {
            return new TableEntryReference { m_Key = key };
        }

        public static implicit operator TableEntryReference(long keyId)
        {
            return new TableEntryReference { m_KeyId = keyId };
        }

        public override string ToString()
        {
            return "TableEntryReference(" + (m_Key ?? m_KeyId.ToString()) + ")";
        }
    }
}
