// Stand-in for DOTween's ShortcutExtensions: tweens started from a transform, and killing them.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Tweener tween = new LocalMoveYTweener(target, endValue, duration, snapping);
            TweenDriver.add(tween);
            return tween;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenDriver.kill(target, complete);
        }
    }
}
