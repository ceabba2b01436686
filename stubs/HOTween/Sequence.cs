// Stand-in for HOTween's Sequence.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class Sequence : ABSTweenComponent
    {
        private sealed class Entry
        {
            public float Time;
            public ABSTweenComponent Tween;
            public bool Done;
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private float _duration;

        public Sequence() : this(new SequenceParms())
        {
        }

        public Sequence(SequenceParms p_parms)
        {
            isPaused = true;
            onComplete = p_parms != null ? p_parms.onComplete : null;
        }

        public override float duration
        {
            get { return _duration; }
        }

        public float Append(IHOTweenComponent p_twMember)
        {
            return Insert(_duration, p_twMember);
        }

        public float Insert(float p_time, IHOTweenComponent p_twMember)
        {
            ABSTweenComponent member = p_twMember as ABSTweenComponent;
            if (member != null && !started)
            {
                HOTween.Stop(member);
                member.owner = this;
                _entries.Add(new Entry { Time = p_time, Tween = member });
                if (p_time + member.duration > _duration)
                {
                    _duration = p_time + member.duration;
                }
            }
            return _duration;
        }

        internal override void Startup()
        {
        }

        internal override void Goto(float position)
        {
            foreach (Entry entry in _entries.ToArray())
            {
                if (entry.Done || position < entry.Time || destroyed)
                {
                    continue;
                }
                entry.Done = entry.Tween.Advance(position - entry.Time - entry.Tween.elapsed);
            }
        }
    }
}
