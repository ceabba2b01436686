// Stand-in for the Unity engine's Texture2D.
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] m_Pixels;
        private TextureFormat m_Format;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture dimensions must not be negative.");
            }
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_Pixels = new Color[width * height];
            name = "";
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0)
            {
                return Color.clear;
            }
            return m_Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (m_Pixels.Length == 0)
            {
                return;
            }
            m_Pixels[Index(x, y)] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public Color[] GetPixels(int miplevel)
        {
            if (miplevel != 0)
            {
                throw new ArgumentException("Only mip level 0 is stored.");
            }
            return GetPixels();
        }

        public Color32[] GetPixels32()
        {
            Color32[] colors = new Color32[m_Pixels.Length];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                colors[i] = m_Pixels[i];
            }
            return colors;
        }

        public void SetPixels(Color[] colors)
        {
            CheckLength(colors == null ? -1 : colors.Length);
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public void SetPixels32(Color32[] colors)
        {
            CheckLength(colors == null ? -1 : colors.Length);
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = colors[i];
            }
        }

        public bool LoadImage(byte[] data)
        {
            Color32[] pixels;
            int width;
            int height;
            if (!PngCodec.TryDecode(data, out pixels, out width, out height))
            {
                return false;
            }
            m_Width = width;
            m_Height = height;
            m_Format = TextureFormat.ARGB32;
            m_Pixels = new Color[pixels.Length];
            SetPixels32(pixels);
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return PngCodec.Encode(GetPixels32(), m_Width, m_Height);
        }

        public void Apply()
        {
            Apply(true, false);
        }

        public void Apply(bool updateMipmaps)
        {
            Apply(updateMipmaps, false);
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        private int Index(int x, int y)
        {
            int px = WrapCoordinate(x, m_Width);
            int py = WrapCoordinate(y, m_Height);
            return py * m_Width + px;
        }

        private int WrapCoordinate(int value, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return Math.Min(Math.Max(value, 0), size - 1);
            }
            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        private void CheckLength(int length)
        {
            if (length < m_Pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height.");
            }
        }
    }
}
