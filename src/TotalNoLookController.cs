/*
 * Every fifth frame, adds up NoLookNum across ls_nlcs and shows the total, hiding the badge when
 * it is zero or less.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotalNoLookController : MonoBehaviour
{
    public UISprite sprite_num;
    public UILabel label_num;
    public List<NoLookController> ls_nlcs = new List<NoLookController>();

    void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            syncNoLookNum();
        }
    }

    void syncNoLookNum()
    {
        int num = 0;
        foreach (NoLookController nlc in ls_nlcs)
        {
            num += nlc.NoLookNum;
        }

        // A total of 0 gives empty text and a hidden sprite.
        label_num.text = num <= 0 ? string.Empty : num + string.Empty;
        sprite_num.enabled = num > 0;
    }
}
