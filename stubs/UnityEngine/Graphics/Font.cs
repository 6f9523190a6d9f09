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
        public int bearing;
        public int minY;
        public int maxY;
        public int minX;
        public int maxX;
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
        public bool dynamic => true;
        public int ascent => (int)Math.Round(fontSize * 0.8f);
        public int lineHeight => (int)Math.Round(fontSize * 1.15f);
        public string[] fontNames { get; set; } = new string[0];
        public Material material { get; set; }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size };

        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) =>
            new Font(fontnames != null && fontnames.Length > 0 ? fontnames[0] : "") { fontSize = size, fontNames = fontnames ?? new string[0] };

        public static string[] GetOSInstalledFontNames() => new string[0];

        public bool HasCharacter(char c) => !char.IsControl(c);

        public void RequestCharactersInTexture(string characters)
        {
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, 0, FontStyle.Normal);

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);

        // Without glyph data every printable character gets a monospace advance of 0.6 em.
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
            info.advance = char.IsWhiteSpace(ch) ? (int)Math.Round(px * 0.3f) : (int)Math.Round(px * 0.6f);
            info.glyphWidth = char.IsWhiteSpace(ch) ? 0 : info.advance;
            info.glyphHeight = px;
            info.minX = 0;
            info.maxX = info.glyphWidth;
            info.minY = 0;
            info.maxY = px;
            return true;
        }
    }
}
