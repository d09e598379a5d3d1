// Stands in for Unity's Collider and BoxCollider: boxes that Physics.Raycast hits by their world bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The box in the object's own space that the world bounds enclose.
        internal virtual Bounds localBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

        public Bounds bounds
        {
            get
            {
                Bounds box = localBox;
                Vector3 lo = box.min, hi = box.max;
                Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
                return world;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds localBox { get { return new Bounds(center, size); } }
    }
}
