/*
 * Plays a flip-book on the sibling QuadTexture4Ngui. Each Update, while active, it rebuilds the
 * frame list if namePrefix has changed, adds the elapsed time, and moves ahead one frame once a
 * full interval has passed. At the end of the list it either wraps to the first frame or stops.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix, in name order, through the
/// QuadTexture4Ngui on the same object, framesPerSecond frames a second, while mActive is set.
/// </summary>
[RequireComponent(typeof(QuadTexture4Ngui))]
public class QuadTextureAni : MonoBehaviour
{
    public string namePrefix;
    public bool loop = true;
    public bool mActive;
    public int framesPerSecond = 10;

    private QuadTexture4Ngui quadTexture;
    private string curPrefix;
    private List<string> ls_frames = new List<string>();
    private int index;
    private float delta;

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        if (quadTexture == null)
        {
            quadTexture = GetComponent<QuadTexture4Ngui>();
        }
        // curPrefix starts null, so the first active Update also builds the list, unless
        // namePrefix is null as well.
        if (namePrefix != curPrefix)
        {
            curPrefix = namePrefix;
            rebuildFrames();
        }
        if (ls_frames.Count == 0)
        {
            return;
        }
        delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (delta < rate)
        {
            return;
        }
        // Subtracting the interval keeps the remainder. At 10 frames a second, 0.13 s of elapsed
        // time advances one frame and leaves 0.03 s toward the next. After a long stall, only one
        // frame moves per Update.
        delta -= rate;
        index++;
        if (index >= ls_frames.Count)
        {
            // A non-looping run clears mActive and leaves the last frame showing.
            if (!loop)
            {
                mActive = false;
                return;
            }
            index = 0;
        }
        quadTexture.spriteName = ls_frames[index];
    }

    void rebuildFrames()
    {
        ls_frames.Clear();
        index = 0;
        delta = 0;
        // Without an atlas the list stays empty, and Update does nothing until namePrefix changes.
        if (quadTexture.atlas == null)
        {
            return;
        }
        // Frames are sorted by the default string order, not by number, so "walk10" comes before
        // "walk2". The first frame is shown immediately rather than after one interval.
        ls_frames = quadTexture.atlas.spriteList.Where(item => item.name.StartsWith(curPrefix)).Select(item => item.name).OrderBy(item => item).ToList();
        if (ls_frames.Count > 0)
        {
            quadTexture.spriteName = ls_frames[0];
        }
    }
}
