// Stand-in for BehaviorDesigner's SharedVariable<T>.
using System;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override Type ValueType
        {
            get { return typeof(T); }
        }

        public override object GetValue()
        {
            return mValue;
        }

        public override void SetValue(object value)
        {
            mValue = value == null ? default(T) : (T)value;
        }

        public override string ToString()
        {
            return mValue == null ? "null" : mValue.ToString();
        }
    }
}
