// Stand-in for PlayMaker's FsmState.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace HutongGames.PlayMaker
{
    public class FsmState
    {
        private readonly Fsm _fsm;
        private readonly string _name;
        private readonly List<FsmStateAction> _actions = new List<FsmStateAction>();
        private readonly List<FsmTransition> _transitions = new List<FsmTransition>();

        internal FsmState(Fsm fsm, string name)
        {
            _fsm = fsm;
            _name = name;
        }

        public Fsm Fsm
        {
            get { return _fsm; }
        }

        public string Name
        {
            get { return _name; }
        }

        public FsmStateAction[] Actions
        {
            get { return _actions.ToArray(); }
        }

        public FsmTransition[] Transitions
        {
            get { return _transitions.ToArray(); }
        }

        public FsmState AddAction(FsmStateAction action)
        {
            foreach (FieldInfo field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (typeof(NamedVariable).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && field.GetValue(action) == null)
                {
                    field.SetValue(action, Activator.CreateInstance(field.FieldType));
                }
            }
            action.Init(_fsm, this);
            _actions.Add(action);
            return this;
        }

        public FsmState AddTransition(string eventName, string toState)
        {
            _transitions.RemoveAll(t => t.EventName == eventName);
            _transitions.Add(new FsmTransition(eventName, toState));
            return this;
        }

        internal string GetTarget(string eventName)
        {
            foreach (FsmTransition transition in _transitions)
            {
                if (transition.EventName == eventName)
                {
                    return transition.ToState;
                }
            }
            return null;
        }

        internal bool AllFinished()
        {
            foreach (FsmStateAction action in _actions)
            {
                if (action.Enabled && !action.Finished)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
