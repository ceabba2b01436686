// Stand-in for HOTween's ABSTweenComponent.
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal bool started;
        internal Sequence owner;
        internal TweenDelegate.TweenCallback onComplete;

        public bool isPaused { get; internal set; }

        public bool destroyed { get; internal set; }

        public bool isComplete { get; internal set; }

        public float elapsed { get; internal set; }

        public abstract float duration { get; }

        public void Play()
        {
            if (destroyed)
            {
                return;
            }
            isPaused = false;
            if (owner == null)
            {
                HOTween.Run(this);
            }
        }

        public void Pause()
        {
            isPaused = true;
        }

        public void Kill()
        {
            destroyed = true;
            HOTween.Stop(this);
        }

        internal abstract void Startup();

        internal abstract void Goto(float position);

        internal bool Advance(float deltaTime)
        {
            if (destroyed || isComplete)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                elapsed = duration;
                Goto(elapsed);
                isComplete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
                return true;
            }
            Goto(elapsed);
            return false;
        }
    }
}
