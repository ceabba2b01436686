// Stand-in for BehaviorDesigner's SharedVariable.
using System;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsShared
        {
            get { return !string.IsNullOrEmpty(_name); }
        }

        public abstract Type ValueType { get; }

        public abstract object GetValue();

        public abstract void SetValue(object value);
    }
}
