// Stands in for Unity's LayerMask: a bit mask of layers, and the project's layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// These names are fixed, and each one's index is its layer number; Unity reads layer names
        /// from the project's settings.
        /// </summary>
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "myrole", "otherrole", "way" };

        int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(s_names, layerName);
        }
    }
}
