// Stand-in for the Unity engine (UnityEngine.TextAsset): a text or binary asset that the start creates from a string or bytes.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public string text => Encoding.UTF8.GetString(m_Bytes);

        public byte[] bytes => m_Bytes;

        public long dataSize => m_Bytes.Length;

        public override string ToString()
        {
            return text;
        }
    }
}
