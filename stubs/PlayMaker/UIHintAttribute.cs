// Stand-in for PlayMaker's UIHintAttribute.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        private readonly UIHint _hint;

        public UIHintAttribute(UIHint hint)
        {
            _hint = hint;
        }

        public UIHint Hint
        {
            get { return _hint; }
        }
    }
}
