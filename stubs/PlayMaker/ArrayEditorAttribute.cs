// Stand-in for PlayMaker's ArrayEditorAttribute.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ArrayEditorAttribute : Attribute
    {
        private readonly VariableType _variableType;

        public ArrayEditorAttribute(VariableType variableType)
        {
            _variableType = variableType;
        }

        public VariableType VariableType
        {
            get { return _variableType; }
        }
    }
}
