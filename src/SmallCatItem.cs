/*
 * Holds the background sprite and label of one small category entry.
 */
using UnityEngine;

public class SmallCatItem : MonoBehaviour
{
    public UISprite sprite_bg;

    public UILabel label_cat;
}
