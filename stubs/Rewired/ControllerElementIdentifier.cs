// Stand-in for Rewired's ControllerElementIdentifier.
namespace Rewired
{
    public class ControllerElementIdentifier
    {
        public ControllerElementIdentifier(int id, string name, ControllerElementType elementType)
        {
            this.id = id;
            this.name = name;
            this.elementType = elementType;
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public ControllerElementType elementType { get; private set; }
    }
}
