// Stand-in for HOTween's Tweener.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Holoville.HOTween
{
    public class Tweener : ABSTweenComponent
    {
        private sealed class Property
        {
            public string Name;
            public object EndValue;
            public float StartValue;
            public bool IsFloat;
        }

        private readonly object _target;
        private readonly float _duration;
        private readonly EaseType _easeType;
        private readonly List<Property> _properties = new List<Property>();

        internal Tweener(object target, float duration, TweenParms parms)
        {
            _target = target;
            _duration = duration < 0f ? 0f : duration;
            _easeType = parms.easeType;
            onComplete = parms.onComplete;
            foreach (KeyValuePair<string, object> property in parms.properties)
            {
                _properties.Add(new Property { Name = property.Key, EndValue = property.Value });
            }
        }

        public object target
        {
            get { return _target; }
        }

        public override float duration
        {
            get { return _duration; }
        }

        internal override void Startup()
        {
            foreach (Property property in _properties)
            {
                object start = GetValue(property.Name);
                property.IsFloat = start is float && property.EndValue is IConvertible;
                if (property.IsFloat)
                {
                    property.StartValue = (float)start;
                }
            }
        }

        internal override void Goto(float position)
        {
            float t = _duration <= 0f ? 1f : Math.Min(1f, position / _duration);
            foreach (Property property in _properties)
            {
                if (property.IsFloat)
                {
                    float end = Convert.ToSingle(property.EndValue);
                    SetValue(property.Name, t >= 1f ? end : property.StartValue + (end - property.StartValue) * Ease(t));
                }
                else if (t >= 1f)
                {
                    SetValue(property.Name, property.EndValue);
                }
            }
        }

        private float Ease(float t)
        {
            switch (_easeType)
            {
                case EaseType.EaseInSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case EaseType.EaseOutSine:
                    return (float)Math.Sin(t * Math.PI / 2.0);
                case EaseType.EaseInOutSine:
                    return 0.5f * (1f - (float)Math.Cos(t * Math.PI));
                default:
                    return t;
            }
        }

        private object GetValue(string name)
        {
            if (_target == null)
            {
                return null;
            }
            PropertyInfo property = _target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null && property.CanRead)
            {
                return property.GetValue(_target, null);
            }
            FieldInfo field = _target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return field != null ? field.GetValue(_target) : null;
        }

        private void SetValue(string name, object value)
        {
            if (_target == null)
            {
                return;
            }
            PropertyInfo property = _target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null && property.CanWrite)
            {
                property.SetValue(_target, Convert.ChangeType(value, property.PropertyType), null);
                return;
            }
            FieldInfo field = _target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(_target, Convert.ChangeType(value, field.FieldType));
            }
        }
    }
}
