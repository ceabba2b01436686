// Stand-in for PlayMaker's FsmStateAction.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        private Fsm _fsm;
        private FsmState _state;
        private bool _finished;
        private bool _enabled = true;

        public Fsm Fsm
        {
            get { return _fsm; }
        }

        public FsmState State
        {
            get { return _state; }
        }

        public GameObject Owner
        {
            get { return _fsm != null ? _fsm.GameObject : null; }
        }

        public bool Finished
        {
            get { return _finished; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual void Reset()
        {
        }

        public virtual void Awake()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            if (_finished)
            {
                return;
            }
            _finished = true;
            if (_fsm != null)
            {
                _fsm.ActionFinished(this);
            }
        }

        internal void Init(Fsm fsm, FsmState state)
        {
            _fsm = fsm;
            _state = state;
        }

        internal void Restart()
        {
            _finished = false;
        }
    }
}
