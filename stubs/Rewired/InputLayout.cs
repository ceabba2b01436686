// Stand-in for Rewired's InputLayout.
namespace Rewired
{
    public class InputLayout
    {
        public InputLayout(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; private set; }

        public string name { get; private set; }
    }
}
