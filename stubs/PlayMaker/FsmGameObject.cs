// Stand-in for PlayMaker's FsmGameObject.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmGameObject : NamedVariable
    {
        private GameObject _value;

        public FsmGameObject()
        {
        }

        public FsmGameObject(string name) : base(name)
        {
        }

        public GameObject Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.GameObject; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (GameObject)value; }
        }

        public static implicit operator FsmGameObject(GameObject value)
        {
            return new FsmGameObject { _value = value };
        }
    }
}
