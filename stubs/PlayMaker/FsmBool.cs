// Stand-in for PlayMaker's FsmBool.
namespace HutongGames.PlayMaker
{
    public class FsmBool : NamedVariable
    {
        private bool _value;

        public FsmBool()
        {
        }

        public FsmBool(string name) : base(name)
        {
        }

        public bool Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Bool; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (bool)value; }
        }

        public static implicit operator FsmBool(bool value)
        {
            return new FsmBool { _value = value };
        }
    }
}
