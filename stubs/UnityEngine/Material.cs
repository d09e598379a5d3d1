// Stands in for Unity's Material and Shader: named colour and texture properties, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gets a shader here, made on the first request and shared afterwards; Unity's
        /// Shader.Find returns null when it cannot find the shader.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            copyFrom(source);
        }

        void copyFrom(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
        }

        internal override Object cloneAsset()
        {
            Material copy = (Material)base.cloneAsset();
            copy.copyFrom(this);
            return copy;
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = 2000;

        public Vector2 mainTextureOffset { get; set; }

        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return getTexture("_MainTex"); }
            set { setTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color)
        {
            m_colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : new Color(1f, 1f, 1f, 1f);
        }

        void setTexture(string propertyName, Texture texture)
        {
            m_textures[propertyName] = texture;
        }

        Texture getTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }
}
