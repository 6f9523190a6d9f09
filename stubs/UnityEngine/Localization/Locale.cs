// Stand-in for Unity Localization (UnityEngine.Localization): locales and their identifiers.
using System;
using System.Globalization;

namespace UnityEngine.Localization
{
    [Serializable]
    public struct LocaleIdentifier : IEquatable<LocaleIdentifier>
    {
        [SerializeField] private string m_Code;

        public LocaleIdentifier(string code)
        {
            m_Code = code;
        }

        public string Code => m_Code;

        public CultureInfo CultureInfo
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(m_Code) ? null : CultureInfo.GetCultureInfo(m_Code);
                }
                catch (CultureNotFoundException)
                {
                    return null;
                }
            }
        }

        public static implicit operator LocaleIdentifier(string code)
        {
            return new LocaleIdentifier(code);
        }

        public bool Equals(LocaleIdentifier other)
        {
            return string.Equals(m_Code, other.m_Code, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return obj is LocaleIdentifier other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (m_Code ?? "").ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return m_Code;
        }
    }

    /// <summary>
    /// This is a plain class here, whereas Unity's Locale is a ScriptableObject; name just returns
    /// LocaleName.
    /// </summary>
    public class Locale
    {
        public LocaleIdentifier Identifier { get; set; }
        public string LocaleName { get; set; }
        public string name => LocaleName;

        public override string ToString()
        {
            return LocaleName + " (" + Identifier.Code + ")";
        }
    }
}
