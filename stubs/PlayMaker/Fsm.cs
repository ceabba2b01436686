// Stand-in for PlayMaker's Fsm.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        private const int MaxTransitionDepth = 100;

        private readonly MonoBehaviour _owner;
        private readonly FsmVariables _variables = new FsmVariables();
        private readonly List<FsmState> _states = new List<FsmState>();
        private FsmState _activeState;
        private FsmState _enteringState;
        private int _transitionDepth;
        private bool _started;

        public Fsm(MonoBehaviour owner)
        {
            _owner = owner;
            Name = "FSM";
        }

        public string Name { get; set; }

        public string StartState { get; set; }

        public MonoBehaviour Owner
        {
            get { return _owner; }
        }

        public GameObject GameObject
        {
            get { return _owner != null ? _owner.gameObject : null; }
        }

        public FsmVariables Variables
        {
            get { return _variables; }
        }

        public FsmState[] States
        {
            get { return _states.ToArray(); }
        }

        public FsmState ActiveState
        {
            get { return _activeState; }
        }

        public string ActiveStateName
        {
            get { return _activeState != null ? _activeState.Name : string.Empty; }
        }

        public bool Started
        {
            get { return _started; }
        }

        public FsmState AddState(string name)
        {
            FsmState state = GetState(name);
            if (state == null)
            {
                state = new FsmState(this, name);
                _states.Add(state);
                if (string.IsNullOrEmpty(StartState))
                {
                    StartState = name;
                }
            }
            return state;
        }

        public FsmState GetState(string name)
        {
            foreach (FsmState state in _states)
            {
                if (state.Name == name)
                {
                    return state;
                }
            }
            return null;
        }

        public void Start()
        {
            if (_started)
            {
                return;
            }
            _started = true;
            FsmState start = GetState(StartState);
            if (start != null)
            {
                EnterState(start);
            }
        }

        public void Update()
        {
            FsmState state = _activeState;
            if (!_started || state == null)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (_activeState != state)
                {
                    return;
                }
                if (action.Enabled && !action.Finished)
                {
                    action.OnUpdate();
                }
            }
            CheckFinished(state);
        }

        public void Stop()
        {
            if (_activeState != null)
            {
                ExitState(_activeState);
                _activeState = null;
            }
            _started = false;
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        public void Event(string eventName)
        {
            if (_activeState == null || eventName == null)
            {
                return;
            }
            string target = _activeState.GetTarget(eventName);
            if (target == null)
            {
                return;
            }
            FsmState next = GetState(target);
            if (next == null)
            {
                Debug.LogError(Name + ": no state named " + target);
                return;
            }
            if (_transitionDepth >= MaxTransitionDepth)
            {
                Debug.LogError(Name + ": too many transitions in one step, stopped at " + next.Name);
                return;
            }
            _transitionDepth++;
            try
            {
                ExitState(_activeState);
                EnterState(next);
            }
            finally
            {
                _transitionDepth--;
            }
        }

        public void SendEvent(string eventName)
        {
            Event(eventName);
        }

        internal void ActionFinished(FsmStateAction action)
        {
            if (action.State == _activeState && _enteringState != _activeState)
            {
                CheckFinished(_activeState);
            }
        }

        private void CheckFinished(FsmState state)
        {
            if (_activeState == state && state.AllFinished())
            {
                Event(FsmEvent.FinishedName);
            }
        }

        private void EnterState(FsmState state)
        {
            _activeState = state;
            FsmStateAction[] actions = state.Actions;
            foreach (FsmStateAction action in actions)
            {
                action.Restart();
            }
            FsmState previous = _enteringState;
            _enteringState = state;
            try
            {
                foreach (FsmStateAction action in actions)
                {
                    if (_activeState != state)
                    {
                        return;
                    }
                    if (action.Enabled)
                    {
                        action.OnEnter();
                    }
                }
            }
            finally
            {
                _enteringState = previous;
            }
            CheckFinished(state);
        }

        private void ExitState(FsmState state)
        {
            foreach (FsmStateAction action in state.Actions)
            {
                if (action.Enabled)
                {
                    action.OnExit();
                }
            }
        }
    }
}
