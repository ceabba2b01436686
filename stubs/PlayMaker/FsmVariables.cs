// Stand-in for PlayMaker's FsmVariables.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private readonly Dictionary<string, NamedVariable> _variables = new Dictionary<string, NamedVariable>();

        public void AddVariable(NamedVariable variable)
        {
            _variables[variable.Name] = variable;
        }

        public NamedVariable GetVariable(string name)
        {
            NamedVariable variable;
            _variables.TryGetValue(name, out variable);
            return variable;
        }

        public FsmBool GetFsmBool(string name)
        {
            return Get<FsmBool>(name);
        }

        private T Get<T>(string name) where T : NamedVariable, new()
        {
            T variable = GetVariable(name) as T;
            if (variable == null)
            {
                variable = new T();
                variable.Name = name;
                _variables[name] = variable;
            }
            return variable;
        }
    }
}
