// Stands in for Unity's Renderer, MeshRenderer and SkinnedMeshRenderer: materials and bounds, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_sharedMaterials = new Material[0];
        [System.NonSerialized]
        bool m_instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_sharedMaterials.Clone(); }
            set
            {
                m_sharedMaterials = (Material[])value.Clone();
                m_instanced = false;
            }
        }

        // The first access gives this renderer its own copies of its materials; later accesses return the same copies.
        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    for (int i = 0; i < m_sharedMaterials.Length; i++)
                    {
                        if (m_sharedMaterials[i] == null)
                            continue;
                        Material copy = new Material(m_sharedMaterials[i]);
                        copy.name = m_sharedMaterials[i].name + " (Instance)";
                        m_sharedMaterials[i] = copy;
                    }
                    m_instanced = true;
                }
                return (Material[])m_sharedMaterials.Clone();
            }
            set
            {
                m_sharedMaterials = (Material[])value.Clone();
                m_instanced = true;
            }
        }

        public Material material
        {
            get
            {
                if (m_sharedMaterials.Length == 0)
                    materials = new Material[] { new Material(Shader.Find("Standard")) };
                return materials[0];
            }
            set { materials = new Material[] { value }; }
        }

        public Bounds bounds
        {
            // Unity's bounds enclose the rendered mesh in world space; here the box comes only
            // from the transform's position and lossyScale, whatever mesh or rotation there is.
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen { get; set; }
    }
}
