/*
 * Once, at Start, this component multiplies the transform's authored scale by the ratio of the
 * NGUIWH screen size to a reference resolution. It uses the larger axis ratio, or the smaller one
 * when useMin is set.
 */
using UnityEngine;
public class ConstrainScale : MonoBehaviour
{
    public int ManualWidth = 1920;
    public int ManualHeight = 1280;
    public bool useMin = false;

    private Vector3 originScale;
    void Start()
    {
        originScale = transform.localScale;
        scale();
    }

    void Update()
    {
    }

    void scale()
    {
        float ratioX = (float)NGUIWH.NGUIWidth / ManualWidth;
        float ratioY = (float)NGUIWH.NGUIHeight / ManualHeight;
        float ratio = useMin ? Mathf.Min(ratioX, ratioY) : Mathf.Max(ratioX, ratioY);
        transform.localScale = originScale * ratio;
    }
}
