// Stand-in for PlayMaker's ActionCategoryAttribute.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        private readonly string _category;

        public ActionCategoryAttribute(string category)
        {
            _category = category;
        }

        public ActionCategoryAttribute(ActionCategory category)
        {
            _category = category.ToString();
        }

        public string Category
        {
            get { return _category; }
        }
    }
}
