// Stand-in for PlayMaker's TooltipAttribute.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        private readonly string _text;

        public TooltipAttribute(string text)
        {
            _text = text;
        }

        public string Text
        {
            get { return _text; }
        }
    }
}
