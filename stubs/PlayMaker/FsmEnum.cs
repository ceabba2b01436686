// Stand-in for PlayMaker's FsmEnum.
using System;

namespace HutongGames.PlayMaker
{
    public class FsmEnum : NamedVariable
    {
        private Enum _value;
        private Type _enumType;

        public FsmEnum()
        {
        }

        public FsmEnum(string name) : base(name)
        {
        }

        public FsmEnum(string name, Enum value) : base(name)
        {
            Value = value;
        }

        public Type EnumType
        {
            get { return _enumType; }
            set { _enumType = value; }
        }

        public Enum Value
        {
            get
            {
                if (_value == null && _enumType != null && _enumType.IsEnum)
                {
                    _value = (Enum)Enum.ToObject(_enumType, 0);
                }
                return _value;
            }
            set
            {
                _value = value;
                if (value != null)
                {
                    _enumType = value.GetType();
                }
            }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Enum; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = (Enum)value; }
        }
    }
}
