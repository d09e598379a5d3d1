// Stands in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null)
                    PlayerLoop.sync(b);
            }
        }
    }
}
