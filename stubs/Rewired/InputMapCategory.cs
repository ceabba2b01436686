// Stand-in for Rewired's InputMapCategory.
namespace Rewired
{
    public class InputMapCategory
    {
        public InputMapCategory(int id, string name, bool userAssignable)
        {
            this.id = id;
            this.name = name;
            this.userAssignable = userAssignable;
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public bool userAssignable { get; private set; }
    }
}
