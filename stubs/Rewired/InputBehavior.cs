// Stand-in for Rewired's InputBehavior.
namespace Rewired
{
    public class InputBehavior
    {
        public InputBehavior(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; private set; }

        public string name { get; private set; }
    }
}
