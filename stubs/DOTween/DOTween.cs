// Stand-in for DOTween's DOTween.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_running = new List<Tween>();
        private static DOTweenRunner s_runner;

        public static int TotalPlayingTweens()
        {
            return s_running.Count;
        }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Start(sequence);
            return sequence;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            Tweener tweener = new Tweener(getter, setter, endValue, duration);
            Start(tweener);
            return tweener;
        }

        public static void Update(float deltaTime)
        {
            foreach (Tween tween in s_running.ToArray())
            {
                if (!tween.active || tween.Advance(deltaTime))
                {
                    s_running.Remove(tween);
                }
            }
        }

        internal static void Detach(Tween tween)
        {
            s_running.Remove(tween);
        }

        private static void Start(Tween tween)
        {
            tween.active = true;
            tween.isRecyclable = true;
            s_running.Add(tween);
            if (s_runner == null)
            {
                GameObject host = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(host);
                s_runner = host.AddComponent<DOTweenRunner>();
            }
        }
    }
}
