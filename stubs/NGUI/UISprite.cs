// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            mAtlas = value;
            if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
            {
                mSpriteName = mAtlas.spriteList[0].name;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UISpriteData GetAtlasSprite()
    {
        // Looks up even an empty name, where NGUI uses the first sprite.
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }
}
