// Stand-in for the Unity engine (UnityEngine.Font, FontStyle, CharacterInfo): fonts carry names and simple monospace metrics; no glyphs are rasterized.
using System;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public int fontSize { get; set; } = 16;

        public bool HasCharacter(char c) => !char.IsControl(c);

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);

        // Without glyph data every printable character gets a monospace advance: 0.6 em, 0.3 em for white space.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            if (!HasCharacter(ch))
            {
                return false;
            }
            int px = size > 0 ? size : fontSize;
            info.index = ch;
            info.size = size;
            info.style = style;
            info.advance = (int)Math.Round(px * (char.IsWhiteSpace(ch) ? 0.3f : 0.6f));
            info.glyphWidth = char.IsWhiteSpace(ch) ? 0 : info.advance;
            info.glyphHeight = px;
            return true;
        }
    }
}
