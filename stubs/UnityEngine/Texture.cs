// Stands in for Unity's Texture, Texture2D and RenderTexture: textures with real pixel arrays.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public virtual int width { get { return m_width; } }

        public virtual int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap argument is ignored: only one level of pixels is kept, while Unity builds a
        /// mip chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
            this.format = format;
            m_pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        internal override Object cloneAsset()
        {
            Texture2D copy = (Texture2D)base.cloneAsset();
            copy.m_pixels = (Color[])m_pixels.Clone();
            return copy;
        }

        // Coordinates outside the texture repeat, as with Unity's default wrap mode.
        int index(int x, int y)
        {
            x %= m_width;
            y %= m_height;
            if (x < 0)
                x += m_width;
            if (y < 0)
                y += m_height;
            return y * m_width + x;
        }

        public Color GetPixel(int x, int y)
        {
            return m_pixels[index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            m_pixels[index(x, y)] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available in the source array.");
            Array.Copy(colors, m_pixels, colors.Length);
        }

        /// <summary>
        /// Empty here: the pixel array is the only copy. Unity uploads the changed pixels to the
        /// GPU here.
        /// </summary>
        public void Apply()
        {
        }

        // Copies pixels of the active render texture; nothing is drawn into render textures here, so they read back clear.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    if (destX + i < m_width && destY + j < m_height)
                        m_pixels[(destY + j) * m_width + destX + i] = new Color(0f, 0f, 0f, 0f);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        public static RenderTexture active { get; set; }
    }
}
