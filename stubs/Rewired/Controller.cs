// Stand-in for Rewired's Controller.
using System.Collections.Generic;

namespace Rewired
{
    public class Controller
    {
        private readonly List<ControllerElementIdentifier> _elements = new List<ControllerElementIdentifier>();

        public Controller(int id, string name, ControllerType type, string hardwareIdentifier)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.hardwareIdentifier = hardwareIdentifier;
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public ControllerType type { get; private set; }

        public string hardwareIdentifier { get; private set; }

        public string mapTypeString
        {
            get { return type + "Map"; }
        }

        public IList<ControllerElementIdentifier> ElementIdentifiers
        {
            get { return _elements.AsReadOnly(); }
        }

        public IList<ControllerElementIdentifier> AxisElementIdentifiers
        {
            get { return _elements.FindAll(e => e.elementType == ControllerElementType.Axis).AsReadOnly(); }
        }

        public IList<ControllerElementIdentifier> ButtonElementIdentifiers
        {
            get { return _elements.FindAll(e => e.elementType == ControllerElementType.Button).AsReadOnly(); }
        }

        public ControllerElementIdentifier AddElement(string elementName, ControllerElementType elementType)
        {
            ControllerElementIdentifier element = new ControllerElementIdentifier(_elements.Count, elementName, elementType);
            _elements.Add(element);
            return element;
        }
    }
}
