// Stand-in for NGUI's UISpriteAnimation: steps the sprite on its object through the atlas sprites named with a prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int mFPS = 30;
    [SerializeField] string mPrefix = "";
    [SerializeField] bool mLoop = true;

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix != value)
            {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (!mActive || mSprite == null || mSpriteNames.Count < 2 || mFPS <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        // Catches up several frames in one call after a long frame, where NGUI's animation
        // advances at most one sprite per Update.
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = mLoop;
            }
            if (mActive)
            {
                mSprite.spriteName = mSpriteNames[mIndex];
            }
        }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null)
        {
            return;
        }
        foreach (UISpriteData sd in mSprite.atlas.spriteList)
        {
            if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix))
            {
                mSpriteNames.Add(sd.name);
            }
        }
        mSpriteNames.Sort(string.CompareOrdinal);
    }
}
