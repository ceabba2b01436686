// Stand-in for BehaviorDesigner's Task.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        private BehaviorTree _owner;

        public BehaviorTree Owner
        {
            get { return _owner; }
        }

        public GameObject gameObject
        {
            get { return _owner != null ? _owner.gameObject : null; }
        }

        public Transform transform
        {
            get { return _owner != null ? _owner.transform : null; }
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd()
        {
        }

        internal void Attach(BehaviorTree owner)
        {
            _owner = owner;
        }
    }
}
