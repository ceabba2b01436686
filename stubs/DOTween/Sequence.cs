// Stand-in for DOTween's Sequence.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Entry
        {
            public float Time;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done;
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private float _duration;
        private float _lastAppendTime;

        internal Sequence()
        {
        }

        public override float Duration
        {
            get { return _duration; }
        }

        public Sequence Append(Tween tween)
        {
            _lastAppendTime = _duration;
            return Insert(_duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(_lastAppendTime, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            if (tween == null || started)
            {
                return this;
            }
            DOTween.Detach(tween);
            tween.owner = this;
            _entries.Add(new Entry { Time = atPosition, Tween = tween });
            if (atPosition + tween.Duration > _duration)
            {
                _duration = atPosition + tween.Duration;
            }
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            if (callback != null && !started)
            {
                _entries.Add(new Entry { Time = _duration, Callback = callback });
            }
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Goto(float position)
        {
            foreach (Entry entry in _entries.ToArray())
            {
                if (entry.Done || position < entry.Time || !active)
                {
                    continue;
                }
                if (entry.Callback != null)
                {
                    entry.Done = true;
                    entry.Callback();
                }
                else
                {
                    float before = entry.Tween.elapsed;
                    entry.Done = entry.Tween.Advance(position - entry.Time - before);
                }
            }
        }
    }
}
