// Stands in for Unity's Physics: rays against the bounds of active, enabled colliders.
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // The nearest collider the ray enters within maxDistance; a collider around the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in PlayerLoop.s_objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                {
                    Collider col = c as Collider;
                    float d;
                    // The ray is tested against the collider's bounds, so a sphere, a rotated box
                    // or a mesh is hit where its box is; Unity tests the collider's real shape.
                    if (col == null || !col.enabled || !col.bounds.IntersectRay(ray, out d))
                        continue;
                    if (d < 0f || d > maxDistance || (hit && d >= hitInfo.distance))
                        continue;
                    hit = true;
                    hitInfo.collider = col;
                    hitInfo.distance = d;
                    hitInfo.point = ray.GetPoint(d);
                }
            }
            return hit;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            Vector3 d = end - start;
            return Raycast(new Ray(start, d), out hitInfo, d.magnitude, DefaultRaycastLayers);
        }
    }
}
