// Stand-in for PlayMaker's NamedVariable.
namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        private string _name;

        protected NamedVariable()
        {
            _name = string.Empty;
        }

        protected NamedVariable(string name)
        {
            _name = name ?? string.Empty;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public abstract VariableType VariableType { get; }

        public abstract object RawValue { get; set; }

        public override string ToString()
        {
            object value = RawValue;
            return value != null ? value.ToString() : "None";
        }
    }
}
