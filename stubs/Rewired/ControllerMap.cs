// Stand-in for Rewired's ControllerMap.
using System.Collections.Generic;

namespace Rewired
{
    public class ControllerMap
    {
        private static int s_nextId;

        private readonly List<ActionElementMap> _elementMaps = new List<ActionElementMap>();
        private int _nextElementMapId;

        public ControllerMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
        {
            id = s_nextId++;
            this.controllerType = controllerType;
            this.controllerId = controllerId;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
            enabled = true;
        }

        public int id { get; private set; }

        public ControllerType controllerType { get; private set; }

        public int controllerId { get; private set; }

        public int categoryId { get; private set; }

        public int layoutId { get; private set; }

        public bool enabled { get; set; }

        public IList<ActionElementMap> AllMaps
        {
            get { return _elementMaps.AsReadOnly(); }
        }

        public ActionElementMap[] GetElementMapsWithAction(int actionId)
        {
            return _elementMaps.FindAll(map => map.actionId == actionId).ToArray();
        }

        public bool DeleteElementMap(int elementMapId)
        {
            return _elementMaps.RemoveAll(map => map.id == elementMapId) > 0;
        }

        public bool ReplaceOrCreateElementMap(ElementAssignment elementAssignment)
        {
            ActionElementMap existing = _elementMaps.Find(map => map.id == elementAssignment.elementMapId);
            if (existing != null)
            {
                existing.Apply(elementAssignment);
            }
            else
            {
                _elementMaps.Add(new ActionElementMap(this, _nextElementMapId++, elementAssignment));
            }
            return true;
        }
    }
}
