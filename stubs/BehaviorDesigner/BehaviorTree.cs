// Stand-in for BehaviorDesigner's BehaviorTree.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        public bool startWhenEnabled = true;

        private readonly List<Task> _tasks = new List<Task>();
        private readonly Dictionary<string, SharedVariable> _variables = new Dictionary<string, SharedVariable>();
        private readonly HashSet<Task> _awoken = new HashSet<Task>();
        private bool _running;
        private int _current;
        private bool _currentStarted;

        public bool IsRunning
        {
            get { return _running; }
        }

        public TaskStatus ExecutionStatus { get; private set; }

        public Task[] Tasks
        {
            get { return _tasks.ToArray(); }
        }

        public void AddTask(Task task)
        {
            if (task == null)
            {
                return;
            }
            task.Attach(this);
            BindVariables(task);
            _tasks.Add(task);
            if (_running)
            {
                Awaken(task);
            }
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            _variables.TryGetValue(name, out variable);
            return variable;
        }

        public void SetVariable(string name, SharedVariable item)
        {
            if (item == null)
            {
                return;
            }
            item.Name = name;
            _variables[name] = item;
            foreach (Task task in _tasks)
            {
                BindVariables(task);
            }
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable != null)
            {
                variable.SetValue(value);
            }
        }

        public void EnableBehavior()
        {
            if (_running)
            {
                return;
            }
            _running = true;
            _current = 0;
            _currentStarted = false;
            ExecutionStatus = TaskStatus.Running;
            foreach (Task task in _tasks)
            {
                Awaken(task);
            }
        }

        public void DisableBehavior()
        {
            if (!_running)
            {
                return;
            }
            EndCurrent();
            _running = false;
            ExecutionStatus = TaskStatus.Inactive;
        }

        private void Start()
        {
            if (startWhenEnabled)
            {
                EnableBehavior();
            }
        }

        private void Update()
        {
            if (!_running || _tasks.Count == 0)
            {
                return;
            }
            if (_current >= _tasks.Count)
            {
                _current = 0;
            }
            while (_current < _tasks.Count)
            {
                Task task = _tasks[_current];
                if (!_currentStarted)
                {
                    _currentStarted = true;
                    task.OnStart();
                }
                TaskStatus status = task.OnUpdate();
                if (status == TaskStatus.Running)
                {
                    ExecutionStatus = TaskStatus.Running;
                    return;
                }
                EndCurrent();
                if (status == TaskStatus.Failure)
                {
                    ExecutionStatus = TaskStatus.Failure;
                    _current = 0;
                    return;
                }
                _current++;
            }
            ExecutionStatus = TaskStatus.Success;
            _current = 0;
        }

        private void OnDestroy()
        {
            DisableBehavior();
        }

        private void EndCurrent()
        {
            if (_currentStarted && _current < _tasks.Count)
            {
                _currentStarted = false;
                _tasks[_current].OnEnd();
            }
        }

        private void Awaken(Task task)
        {
            if (_awoken.Add(task))
            {
                task.OnAwake();
            }
        }

        private void BindVariables(Task task)
        {
            foreach (FieldInfo field in task.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                SharedVariable current = (SharedVariable)field.GetValue(task);
                string name = current != null && current.IsShared ? current.Name : field.Name;
                SharedVariable shared;
                if (_variables.TryGetValue(name, out shared) && field.FieldType.IsInstanceOfType(shared))
                {
                    field.SetValue(task, shared);
                }
                else if (current == null && !field.FieldType.IsAbstract)
                {
                    field.SetValue(task, Activator.CreateInstance(field.FieldType));
                }
            }
        }
    }
}
