// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D, RenderTexture, ImageConversion): textures keep their pixels; image files are decoded/encoded with StbImageSharp/StbImageWriteSharp.
using System;
using System.IO;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        R16 = 9,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        RHalf = 15,
        RGHalf = 16,
        RGBAHalf = 17,
        RFloat = 18,
        RGFloat = 19,
        RGBAFloat = 20,
        BC7 = 25,
        DXT1Crunched = 28,
        DXT5Crunched = 29,
        RG16 = 62,
        R8 = 63
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
        ARGB2101010 = 8,
        DefaultHDR = 9,
        ARGBFloat = 11,
        RGFloat = 12,
        RGHalf = 13,
        RFloat = 14,
        RHalf = 15,
        R8 = 16,
        BGRA32 = 20
    }

    public enum RenderTextureReadWrite
    {
        Default = 0,
        Linear = 1,
        sRGB = 2
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
        internal Color32[] m_Pixels32;
        internal Color[] m_PixelsHdr;

        public virtual int width
        {
            get => m_Width;
            set => m_Width = value;
        }

        public virtual int height
        {
            get => m_Height;
            set => m_Height = value;
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public int anisoLevel { get; set; } = 1;
        public virtual bool isReadable => true;
        public virtual int mipmapCount => 1;

        // 8-bit textures keep 4 bytes a pixel, float/half ones a Color; rows run bottom to top as in Unity.
        internal virtual bool IsHdr => false;

        internal int PixelCount => Math.Max(0, m_Width) * Math.Max(0, m_Height);

        internal Color32[] Pixels32
        {
            get
            {
                if (m_Pixels32 == null || m_Pixels32.Length != PixelCount)
                {
                    m_Pixels32 = new Color32[PixelCount];
                }
                return m_Pixels32;
            }
        }

        internal Color[] PixelsHdr
        {
            get
            {
                if (m_PixelsHdr == null || m_PixelsHdr.Length != PixelCount)
                {
                    m_PixelsHdr = new Color[PixelCount];
                }
                return m_PixelsHdr;
            }
        }

        internal void ClearPixels()
        {
            m_Pixels32 = null;
            m_PixelsHdr = null;
        }

        internal virtual Color Mask(Color c) => c;

        internal Color GetPx(int i) => IsHdr ? PixelsHdr[i] : (Color)Pixels32[i];

        internal void SetPx(int i, Color c)
        {
            c = Mask(c);
            if (IsHdr)
            {
                PixelsHdr[i] = c;
            }
            else
            {
                Pixels32[i] = c;
            }
        }

        internal void CopyPixelsFrom(Texture source)
        {
            if (source == null || PixelCount == 0)
            {
                return;
            }
            bool same = source.m_Width == m_Width && source.m_Height == m_Height;
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    int si = y * m_Width + x;
                    if (!same)
                    {
                        int sx = Math.Min(source.m_Width - 1, (int)((x + 0.5f) / m_Width * source.m_Width));
                        int sy = Math.Min(source.m_Height - 1, (int)((y + 0.5f) / m_Height * source.m_Height));
                        si = source.PixelCount == 0 ? -1 : sy * source.m_Width + sx;
                    }
                    SetPx(y * m_Width + x, si >= 0 ? source.GetPx(si) : Color.clear);
                }
            }
        }
    }

    public class Texture2D : Texture
    {
        private TextureFormat m_Format;
        private int m_MipCount;
        private bool m_Readable = true;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            this.linear = linear;
            m_MipCount = mipChain ? MipCount(m_Width, m_Height) : 1;
        }

        public bool linear { get; }
        public TextureFormat format => m_Format;
        public override int mipmapCount => m_MipCount;
        public override bool isReadable => m_Readable;

        public override int width
        {
            get => m_Width;
            set => throw new UnityException("Texture2D width cannot be set; use Reinitialize.");
        }

        public override int height
        {
            get => m_Height;
            set => throw new UnityException("Texture2D height cannot be set; use Reinitialize.");
        }

        internal override bool IsHdr =>
            m_Format == TextureFormat.RHalf || m_Format == TextureFormat.RGHalf || m_Format == TextureFormat.RGBAHalf ||
            m_Format == TextureFormat.RFloat || m_Format == TextureFormat.RGFloat || m_Format == TextureFormat.RGBAFloat;

        /// <summary>
        /// whiteTexture and blackTexture build a new 4x4 RGBA32 texture on every read, so two reads
        /// give different objects and a change to one does not show in the other; Unity returns the
        /// same built-in texture every time.
        /// </summary>
        public static Texture2D whiteTexture => Filled(Color.white);
        public static Texture2D blackTexture => Filled(Color.black);

        private static Texture2D Filled(Color c)
        {
            Texture2D t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            for (int i = 0; i < t.PixelCount; i++)
            {
                t.SetPx(i, c);
            }
            return t;
        }

        private static int MipCount(int w, int h)
        {
            int n = 1;
            int size = Math.Max(w, h);
            while (size > 1)
            {
                size >>= 1;
                n++;
            }
            return n;
        }

        internal override Color Mask(Color c)
        {
            switch (m_Format)
            {
                case TextureFormat.RGB24:
                case TextureFormat.RGB565:
                case TextureFormat.DXT1:
                case TextureFormat.DXT1Crunched:
                    c.a = 1f;
                    return c;
                case TextureFormat.Alpha8:
                    return new Color(1f, 1f, 1f, c.a);
                case TextureFormat.R8:
                case TextureFormat.R16:
                case TextureFormat.RHalf:
                case TextureFormat.RFloat:
                    return new Color(c.r, 0f, 0f, 1f);
                case TextureFormat.RG16:
                case TextureFormat.RGHalf:
                case TextureFormat.RGFloat:
                    return new Color(c.r, c.g, 0f, 1f);
                default:
                    return c;
            }
        }

        private int Wrap(int v, int size)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                v %= size;
                return v < 0 ? v + size : v;
            }
            return Mathf.Clamp(v, 0, size - 1);
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Color.clear;
            }
            return GetPx(Wrap(y, m_Height) * m_Width + Wrap(x, m_Width));
        }

        public Color[] GetPixels()
        {
            Color[] result = new Color[PixelCount];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = GetPx(i);
            }
            return result;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return result;
        }

        public Color32[] GetPixels32()
        {
            Color32[] result = new Color32[PixelCount];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = IsHdr ? (Color32)PixelsHdr[i] : Pixels32[i];
            }
            return result;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
            {
                SetPx(y * m_Width + x, color);
            }
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < PixelCount)
            {
                throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data provided");
            }
            for (int i = 0; i < PixelCount; i++)
            {
                SetPx(i, colors[i]);
            }
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length < PixelCount)
            {
                throw new ArgumentException("Texture2D.SetPixels32: size of data to be filled was larger than the size of data provided");
            }
            for (int i = 0; i < PixelCount; i++)
            {
                SetPx(i, colors[i]);
            }
        }

        /// <summary>
        /// Does nothing, since the pixel arrays are both what is stored and what is read back; in
        /// Unity, Apply uploads CPU-side pixel changes to the GPU, and rendering does not see them
        /// without it.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// No mip levels are generated or kept here, so updateMipmaps has no effect and mipmapCount
        /// is only a count; Unity rebuilds the lower levels from level 0 when it is true.
        /// </summary>
        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// This only clears isReadable, and so does LoadImage with markNonReadable. The pixels
        /// stay, and no read in this class checks the flag, so GetPixel and GetPixels keep working.
        /// Unity frees the CPU copy, and reading pixels from the texture then throws.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
            if (makeNoLongerReadable)
            {
                m_Readable = false;
            }
        }

        public bool Reinitialize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            ClearPixels();
            if (m_MipCount > 1)
            {
                m_MipCount = MipCount(m_Width, m_Height);
            }
            return true;
        }

        public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_Format = format;
            m_MipCount = hasMipMap ? 2 : 1;
            return Reinitialize(width, height);
        }

        public bool Resize(int width, int height) => Reinitialize(width, height);

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) => Reinitialize(width, height, format, hasMipMap);

        // Copies from the active render texture (blank unless something was blitted into it); with none active, from the black screen.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int sx = (int)source.x;
            int sy = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    int x = sx + i;
                    int y = sy + j;
                    Color c = Color.clear;
                    if (rt != null)
                    {
                        if (x >= 0 && y >= 0 && x < rt.width && y < rt.height)
                        {
                            c = rt.GetPx(y * rt.width + x);
                        }
                    }
                    else if (x >= 0 && y >= 0 && x < Screen.width && y < Screen.height)
                    {
                        c = Color.black;
                    }
                    SetPixel(destX + i, destY + j, c);
                }
            }
        }

        public byte[] GetRawTextureData()
        {
            // This holds only mip level 0. Block-compressed formats such as DXT1, DXT5, BC7 and
            // the crunched ones are written as 4 uncompressed bytes a pixel. Two-byte formats get
            // one 8-bit value per channel, not the format's packed bits: RGB565 stores B(r) then
            // B(g). Unity's raw data uses each format's own encoding and includes every mip level.
            int bpp = BytesPerPixel(m_Format);
            byte[] data = new byte[PixelCount * bpp];
            for (int i = 0; i < PixelCount; i++)
            {
                WritePixel(data, i * bpp, GetPx(i));
            }
            return data;
        }

        /// <summary>
        /// This reads back the layout that GetRawTextureData writes, so for compressed and two-byte
        /// formats it does not accept bytes in Unity's own encoding.
        /// </summary>
        public void LoadRawTextureData(byte[] data)
        {
            int bpp = BytesPerPixel(m_Format);
            if (data == null || data.Length < PixelCount * bpp)
            {
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            }
            for (int i = 0; i < PixelCount; i++)
            {
                SetPx(i, ReadPixel(data, i * bpp));
            }
        }

        private static int BytesPerPixel(TextureFormat f)
        {
            switch (f)
            {
                case TextureFormat.Alpha8:
                case TextureFormat.R8:
                    return 1;
                case TextureFormat.RGB24:
                    return 3;
                case TextureFormat.RGBAFloat:
                    return 16;
                case TextureFormat.RGBAHalf:
                case TextureFormat.RGFloat:
                    return 8;
                case TextureFormat.RFloat:
                case TextureFormat.RGHalf:
                    return 4;
                case TextureFormat.RHalf:
                case TextureFormat.R16:
                case TextureFormat.RG16:
                case TextureFormat.RGB565:
                case TextureFormat.ARGB4444:
                case TextureFormat.RGBA4444:
                    return 2;
                default:
                    return 4;
            }
        }

        private static byte B(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);

        private void WritePixel(byte[] d, int o, Color c)
        {
            switch (m_Format)
            {
                case TextureFormat.Alpha8:
                    d[o] = B(c.a);
                    break;
                case TextureFormat.R8:
                    d[o] = B(c.r);
                    break;
                case TextureFormat.RGB24:
                    d[o] = B(c.r);
                    d[o + 1] = B(c.g);
                    d[o + 2] = B(c.b);
                    break;
                case TextureFormat.ARGB32:
                    d[o] = B(c.a);
                    d[o + 1] = B(c.r);
                    d[o + 2] = B(c.g);
                    d[o + 3] = B(c.b);
                    break;
                case TextureFormat.BGRA32:
                    d[o] = B(c.b);
                    d[o + 1] = B(c.g);
                    d[o + 2] = B(c.r);
                    d[o + 3] = B(c.a);
                    break;
                case TextureFormat.RGBAFloat:
                    BitConverter.TryWriteBytes(new Span<byte>(d, o, 4), c.r);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 4, 4), c.g);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 8, 4), c.b);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 12, 4), c.a);
                    break;
                case TextureFormat.RGBAHalf:
                    BitConverter.TryWriteBytes(new Span<byte>(d, o, 2), (Half)c.r);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 2, 2), (Half)c.g);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 4, 2), (Half)c.b);
                    BitConverter.TryWriteBytes(new Span<byte>(d, o + 6, 2), (Half)c.a);
                    break;
                default:
                    int bpp = BytesPerPixel(m_Format);
                    if (bpp == 4)
                    {
                        d[o] = B(c.r);
                        d[o + 1] = B(c.g);
                        d[o + 2] = B(c.b);
                        d[o + 3] = B(c.a);
                    }
                    else
                    {
                        for (int i = 0; i < bpp; i++)
                        {
                            d[o + i] = B(c[Math.Min(i, 3)]);
                        }
                    }
                    break;
            }
        }

        private Color ReadPixel(byte[] d, int o)
        {
            switch (m_Format)
            {
                case TextureFormat.Alpha8:
                    return new Color(1f, 1f, 1f, d[o] / 255f);
                case TextureFormat.R8:
                    return new Color(d[o] / 255f, 0f, 0f, 1f);
                case TextureFormat.RGB24:
                    return new Color(d[o] / 255f, d[o + 1] / 255f, d[o + 2] / 255f, 1f);
                case TextureFormat.ARGB32:
                    return new Color(d[o + 1] / 255f, d[o + 2] / 255f, d[o + 3] / 255f, d[o] / 255f);
                case TextureFormat.BGRA32:
                    return new Color(d[o + 2] / 255f, d[o + 1] / 255f, d[o] / 255f, d[o + 3] / 255f);
                case TextureFormat.RGBAFloat:
                    return new Color(BitConverter.ToSingle(d, o), BitConverter.ToSingle(d, o + 4), BitConverter.ToSingle(d, o + 8), BitConverter.ToSingle(d, o + 12));
                case TextureFormat.RGBAHalf:
                    return new Color((float)BitConverter.ToHalf(d, o), (float)BitConverter.ToHalf(d, o + 2), (float)BitConverter.ToHalf(d, o + 4), (float)BitConverter.ToHalf(d, o + 6));
                default:
                    int bpp = BytesPerPixel(m_Format);
                    Color c = new Color(0f, 0f, 0f, 1f);
                    for (int i = 0; i < Math.Min(bpp, 4); i++)
                    {
                        c[i] = d[o + i] / 255f;
                    }
                    return c;
            }
        }

        public bool LoadImage(byte[] data) => LoadImage(data, false);

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Data == null || image.Width <= 0 || image.Height <= 0)
            {
                return false;
            }
            bool hasAlpha = image.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha ||
                            image.SourceComp == StbImageSharp.ColorComponents.GreyAlpha;
            if (m_Format != TextureFormat.RGBA32 && m_Format != TextureFormat.ARGB32 && m_Format != TextureFormat.BGRA32 &&
                m_Format != TextureFormat.RGB24)
            {
                m_Format = hasAlpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            }
            bool mips = m_MipCount > 1;
            m_Width = image.Width;
            m_Height = image.Height;
            m_MipCount = mips ? MipCount(m_Width, m_Height) : 1;
            ClearPixels();
            byte[] src = image.Data;
            for (int y = 0; y < m_Height; y++)
            {
                int srcRow = (m_Height - 1 - y) * m_Width * 4;
                for (int x = 0; x < m_Width; x++)
                {
                    int o = srcRow + x * 4;
                    SetPx(y * m_Width + x, new Color32(src[o], src[o + 1], src[o + 2], src[o + 3]));
                }
            }
            if (markNonReadable)
            {
                m_Readable = false;
            }
            return true;
        }

        internal byte[] ToRgbaTopDown(bool alpha)
        {
            int comps = alpha ? 4 : 3;
            byte[] data = new byte[m_Width * m_Height * comps];
            for (int y = 0; y < m_Height; y++)
            {
                int dstRow = (m_Height - 1 - y) * m_Width * comps;
                for (int x = 0; x < m_Width; x++)
                {
                    int i = y * m_Width + x;
                    Color32 c = IsHdr ? (Color32)PixelsHdr[i] : Pixels32[i];
                    int o = dstRow + x * comps;
                    data[o] = c.r;
                    data[o + 1] = c.g;
                    data[o + 2] = c.b;
                    if (alpha)
                    {
                        data[o + 3] = c.a;
                    }
                }
            }
            return data;
        }

        public byte[] EncodeToPNG()
        {
            if (m_Width <= 0 || m_Height <= 0)
            {
                return null;
            }
            bool alpha = m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.R8;
            using (MemoryStream ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(ToRgbaTopDown(alpha), m_Width, m_Height,
                    alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
                return ms.ToArray();
            }
        }

        public byte[] EncodeToJPG() => EncodeToJPG(75);

        public byte[] EncodeToJPG(int quality)
        {
            if (m_Width <= 0 || m_Height <= 0)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(ToRgbaTopDown(false), m_Width, m_Height,
                    StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, Mathf.Clamp(quality, 1, 100));
                return ms.ToArray();
            }
        }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex.LoadImage(data, false);
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable) => tex.LoadImage(data, markNonReadable);
        public static byte[] EncodeToPNG(this Texture2D tex) => tex.EncodeToPNG();
        public static byte[] EncodeToJPG(this Texture2D tex) => tex.EncodeToJPG();
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) => tex.EncodeToJPG(quality);
    }

    public class RenderTexture : Texture
    {
        private static RenderTexture s_Active;
        private bool m_Created;

        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
            : this(width, height, depth, format, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
            sRGB = readWrite != RenderTextureReadWrite.Linear;
        }

        public static RenderTexture active
        {
            get => s_Active;
            set => s_Active = value;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool sRGB { get; private set; }
        public bool enableRandomWrite { get; set; }

        public bool Create()
        {
            // This only sets a flag and allocates nothing, and the pixel arrays are created on
            // first access whether or not it was called; Unity's Create allocates the GPU surface.
            m_Created = true;
            return true;
        }

        public void Release()
        {
            m_Created = false;
            ClearPixels();
        }

        public bool IsCreated() => m_Created;

        internal override bool IsHdr =>
            format == RenderTextureFormat.ARGBHalf || format == RenderTextureFormat.ARGBFloat || format == RenderTextureFormat.DefaultHDR ||
            format == RenderTextureFormat.RGFloat || format == RenderTextureFormat.RGHalf || format == RenderTextureFormat.RFloat || format == RenderTextureFormat.RHalf;

        public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0, RenderTextureFormat.Default);

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // There is no pool, so every call returns a new texture; Unity hands back a released
            // temporary with matching settings when it has one.
            RenderTexture rt = new RenderTexture(width, height, depthBuffer, format);
            rt.Create();
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null)
            {
                return;
            }
            if (s_Active == temp)
            {
                s_Active = null;
            }
            temp.Release();
        }
    }
}
