// Stands in for Unity's immediate-mode GUI and GUISkin, used only by test scripts whose OnGUI the loop never calls.
namespace UnityEngine
{
    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
