// Stand-in for the tweener DOTween builds for DOLocalMoveY: the local y of a transform from its value at the start to an end value.
using UnityEngine;

namespace DG.Tweening
{
    internal class LocalMoveYTweener : Tweener
    {
        Transform trans;
        float startValue;
        float endValue;
        bool snapping;

        internal LocalMoveYTweener(Transform trans, float endValue, float duration, bool snapping)
        {
            this.trans = trans;
            this.target = trans;
            this.endValue = endValue;
            this.duration = duration;
            this.snapping = snapping;
        }

        internal override void begin()
        {
            startValue = trans.localPosition.y;
        }

        internal override void apply(float easedTime)
        {
            float y = easedTime >= 1f ? endValue : startValue + (endValue - startValue) * easedTime;
            if (snapping)
            {
                y = Mathf.Round(y);
            }
            Vector3 pos = trans.localPosition;
            trans.localPosition = new Vector3(pos.x, y, pos.z);
        }
    }
}
