// Stand-in for PlayMaker's FsmInt.
namespace HutongGames.PlayMaker
{
    public class FsmInt : NamedVariable
    {
        private int _value;

        public FsmInt()
        {
        }

        public FsmInt(string name) : base(name)
        {
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.Int; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (int)value; }
        }

        public static implicit operator FsmInt(int value)
        {
            return new FsmInt { _value = value };
        }
    }
}
