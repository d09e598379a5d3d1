// Stand-in for DOTween's Tween and Tweener: one running tween, advanced each frame by the hidden driver.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed = 0f;
        internal bool started = false;
        internal bool killed = false;

        /// <summary>
        /// Moves the tween on by deltaTime; true once it has reached its end.
        /// </summary>
        internal bool advance(float deltaTime)
        {
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += deltaTime;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            apply(ease(t));
            return t >= 1f;
        }

        float ease(float t)
        {
            if (easeType == Ease.InQuad)
            {
                return t * t;
            }
            if (easeType == Ease.OutQuad)
            {
                return -t * (t - 2f);
            }
            return t;
        }

        internal void complete()
        {
            if (!started)
            {
                started = true;
                begin();
            }
            apply(1f);
        }

        internal abstract void begin();

        internal abstract void apply(float easedTime);
    }

    public abstract class Tweener : Tween
    {
    }
}
