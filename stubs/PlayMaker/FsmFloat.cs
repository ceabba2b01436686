// Stand-in for PlayMaker's FsmFloat.
namespace HutongGames.PlayMaker
{
    public class FsmFloat : NamedVariable
    {
        private float _value;

        public FsmFloat()
        {
        }

        public FsmFloat(string name) : base(name)
        {
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Float; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (float)value; }
        }

        public static implicit operator FsmFloat(float value)
        {
            return new FsmFloat { _value = value };
        }
    }
}
