// Stand-in for DOTween's hidden updater: a behaviour on a DontDestroyOnLoad object that advances every tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenDriver : MonoBehaviour
    {
        static TweenDriver instance;
        static List<Tween> tweens = new List<Tween>();

        internal static void add(Tween tween)
        {
            if (instance == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenDriver>();
            }
            tweens.Add(tween);
        }

        internal static int kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in new List<Tween>(tweens))
            {
                if (tween.killed || !ReferenceEquals(tween.target, target))
                {
                    continue;
                }
                tween.killed = true;
                tweens.Remove(tween);
                count++;
                if (complete)
                {
                    tween.complete();
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
            return count;
        }

        void Update()
        {
            float delta = Time.deltaTime;
            foreach (Tween tween in new List<Tween>(tweens))
            {
                if (tween.killed)
                {
                    continue;
                }
                // A target that is not a Unity Object, or is null, counts as destroyed in this
                // stub, so its tween is dropped without playing. DOTween runs tweens whose target
                // is any object or none.
                Object obj = tween.target as Object;
                if (obj == null)
                {
                    tween.killed = true;
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.advance(delta))
                {
                    tween.killed = true;
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }
}
