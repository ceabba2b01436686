// Stand-in for PlayMaker's FsmVector3.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmVector3 : NamedVariable
    {
        private Vector3 _value;

        public FsmVector3()
        {
        }

        public FsmVector3(string name) : base(name)
        {
        }

        public Vector3 Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Vector3; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (Vector3)value; }
        }

        public static implicit operator FsmVector3(Vector3 value)
        {
            return new FsmVector3 { _value = value };
        }
    }
}
