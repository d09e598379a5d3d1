/*
 * Animates a UISprite by stepping through every sprite in its atlas. It advances one sprite each
 * time Time.frameCount is a multiple of perFrame and wraps back to the first sprite at the end.
 */
using UnityEngine;

public class UISpriteAni : MonoBehaviour
{
    public UISprite sprite;
    public int perFrame = 10;

    private int curNum;
    private int count;

    void Start()
    {
        count = sprite.atlas.spriteList.Count;
    }

    void Update()
    {
        if (Time.frameCount % perFrame == 0)
        {
            curNum++;
            sprite.spriteName = sprite.atlas.spriteList[curNum % count].name;
        }
    }
}
