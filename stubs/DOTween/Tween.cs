// Stand-in for DOTween's Tween.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal Sequence owner;
        internal bool started;

        public bool active { get; internal set; }

        public bool isRecyclable { get; internal set; }

        public bool isComplete { get; internal set; }

        public float elapsed { get; internal set; }

        public TweenCallback onComplete;

        public abstract float Duration { get; }

        internal abstract void Startup();

        internal abstract void Goto(float position);

        internal bool Advance(float deltaTime)
        {
            if (!active || isComplete)
            {
                return isComplete;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += deltaTime;
            if (elapsed >= Duration)
            {
                elapsed = Duration;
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

        internal void Complete()
        {
            if (!active || isComplete)
            {
                return;
            }
            Advance(Duration - elapsed);
        }
    }
}
