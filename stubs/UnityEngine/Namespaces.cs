// Stands in for Unity's UnityEngine.UI and UnityEngine.SocialPlatforms namespaces, which src/ names in using lines only.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker
    {
    }
}
