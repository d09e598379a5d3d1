/*
 * Scales this object uniformly in x and y each frame by its horizontal distance from the
 * controller's dest transform. The scale falls off linearly from dest's scale and never goes below
 * ori's scale.
 */
using UnityEngine;

public class ItemScale : MonoBehaviour
{

    public ItemScaleController itemScaleController;

    void Start ()
    {
        if (itemScaleController == null)
        {
            // With none assigned in the inspector, the nearest ItemScaleController on this object
            // or a parent is used.
            itemScaleController = GetComponentInParent<ItemScaleController>();
        }
    }
    
    void Update ()
    {
        float dis = Mathf.Abs(transform.position.x - itemScaleController.dest.position.x);

        // Example: dest scale 1.5, factor 0.001 and distance 200 give 1.5 - 0.2 = 1.3. At distance
        // 600 the result is 0.9, so with ori at 1 the clamp keeps the scale at 1.
        float scale = itemScaleController.dest.localScale.x - dis * itemScaleController.factor;

        if (scale < itemScaleController.ori.localScale.x)
        {
            transform.localScale = new Vector3(itemScaleController.ori.localScale.x, itemScaleController.ori.localScale.x, 1);
        }
        else
        {

            transform.localScale = new Vector3(scale, scale, 1);
        }

    }


}
