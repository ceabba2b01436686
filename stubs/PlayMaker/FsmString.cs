// Stand-in for PlayMaker's FsmString.
namespace HutongGames.PlayMaker
{
    public class FsmString : NamedVariable
    {
        private string _value = string.Empty;

        public FsmString()
        {
        }

        public FsmString(string name) : base(name)
        {
        }

        public string Value
        {
            get { return _value; }
            set { _value = value ?? string.Empty; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.String; }
        }

        public override object RawValue
        {
            get { return _value; }
            set { _value = (string)value ?? string.Empty; }
        }

        public static implicit operator FsmString(string value)
        {
            return new FsmString { _value = value };
        }
    }
}
