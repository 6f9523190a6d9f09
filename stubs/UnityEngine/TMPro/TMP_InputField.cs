// Stand-in for TextMesh Pro (TMPro): TMP_InputField, keeping its text and focus and raising its events.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : InputFieldBase
    {
        [SerializeField] private char m_AsteriskChar = '*';

        public char asteriskChar { get { return m_AsteriskChar; } set { m_AsteriskChar = value; } }
    }
}
