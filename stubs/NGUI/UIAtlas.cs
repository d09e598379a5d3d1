// Stand-in for NGUI's UIAtlas: a named list of sprites on one texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value; }
    }

    /// <summary>
    /// No replacement atlas is consulted, unlike NGUI, which forwards the lookup to one.
    /// </summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (UISpriteData sd in mSprites)
        {
            if (sd.name == name)
            {
                return sd;
            }
        }
        return null;
    }
}
