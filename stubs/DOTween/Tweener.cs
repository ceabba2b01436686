// Stand-in for DOTween's Tweener.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private readonly float _endValue;
        private readonly float _duration;
        private float _startValue;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration < 0f ? 0f : duration;
        }

        public override float Duration
        {
            get { return _duration; }
        }

        internal override void Startup()
        {
            _startValue = _getter();
        }

        internal override void Goto(float position)
        {
            if (position >= _duration)
            {
                _setter(_endValue);
                return;
            }
            float t = position / _duration;
            float eased = t * (2f - t);
            _setter(_startValue + (_endValue - _startValue) * eased);
        }
    }
}
