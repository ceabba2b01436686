// Stand-in for PlayMaker's FsmArray.
using System;

namespace HutongGames.PlayMaker
{
    public class FsmArray : NamedVariable
    {
        private object[] _values = new object[0];
        private VariableType _elementType = VariableType.Unknown;

        public FsmArray()
        {
        }

        public FsmArray(string name) : base(name)
        {
        }

        public VariableType ElementType
        {
            get { return _elementType; }
            set { _elementType = value; }
        }

        public object[] Values
        {
            get { return _values; }
            set { _values = value ?? new object[0]; }
        }

        public int Length
        {
            get { return _values.Length; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Array; }
        }

        public override object RawValue
        {
            get { return _values; }
            set { Values = (object[])value; }
        }

        public object Get(int index)
        {
            return _values[index];
        }

        public void Set(int index, object value)
        {
            _values[index] = value;
        }

        public void Resize(int newLength)
        {
            if (newLength < 0)
            {
                throw new ArgumentOutOfRangeException("newLength");
            }
            Array.Resize(ref _values, newLength);
        }
    }
}
