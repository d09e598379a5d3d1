/*
 * Gives the screen size in NGUI virtual units by scaling the pixel width and height with the
 * adjustment from the UIRoot found in the scene.
 */
using UnityEngine;

//NGUI的虚拟屏幕宽高
public static class NGUIWH
{
    public static float NGUIWidth
    {
        get
        {
            return Screen.width * pixelSizeAdjustment();
        }
    }

    public static float NGUIHeight
    {
        get
        {
            return Screen.height * pixelSizeAdjustment();
        }
    }

    static float pixelSizeAdjustment()
    {
        // Searches the scene on every read. If no UIRoot exists, the .gameObject access throws.
        return UIRoot.GetPixelSizeAdjustment(Object.FindObjectOfType<UIRoot>().gameObject);
    }
}
