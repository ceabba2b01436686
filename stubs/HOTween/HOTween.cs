// Stand-in for HOTween's HOTween.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTween
    {
        private static readonly List<ABSTweenComponent> s_running = new List<ABSTweenComponent>();
        private static HOTweenRunner s_runner;

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            Tweener tweener = new Tweener(p_target, p_duration, p_parms ?? new TweenParms());
            tweener.Play();
            return tweener;
        }

        public static void Update(float deltaTime)
        {
            foreach (ABSTweenComponent tween in s_running.ToArray())
            {
                if (tween.isPaused && !tween.destroyed)
                {
                    continue;
                }
                if (tween.Advance(deltaTime))
                {
                    s_running.Remove(tween);
                }
            }
        }

        internal static void Run(ABSTweenComponent tween)
        {
            if (!s_running.Contains(tween))
            {
                s_running.Add(tween);
            }
            if (s_runner == null)
            {
                GameObject host = new GameObject("[HOTween]");
                Object.DontDestroyOnLoad(host);
                s_runner = host.AddComponent<HOTweenRunner>();
            }
        }

        internal static void Stop(ABSTweenComponent tween)
        {
            s_running.Remove(tween);
        }
    }
}
