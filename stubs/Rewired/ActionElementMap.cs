// Stand-in for Rewired's ActionElementMap.
using UnityEngine;

namespace Rewired
{
    public class ActionElementMap
    {
        internal ActionElementMap(ControllerMap controllerMap, int id, ElementAssignment assignment)
        {
            this.controllerMap = controllerMap;
            this.id = id;
            Apply(assignment);
        }

        public ControllerMap controllerMap { get; private set; }

        public int id { get; private set; }

        public int actionId { get; private set; }

        public ControllerElementType elementType { get; private set; }

        public int elementIdentifierId { get; private set; }

        public AxisRange axisRange { get; private set; }

        public KeyCode keyCode { get; private set; }

        public ModifierKeyFlags modifierKeyFlags { get; private set; }

        public Pole axisContribution { get; private set; }

        public bool invert { get; private set; }

        internal void Apply(ElementAssignment assignment)
        {
            actionId = assignment.actionId;
            elementType = assignment.elementType;
            elementIdentifierId = assignment.elementIdentifierId;
            axisRange = assignment.axisRange;
            keyCode = assignment.keyboardKey;
            modifierKeyFlags = assignment.modifierKeyFlags;
            axisContribution = assignment.axisContribution;
            invert = assignment.invert;
        }

        internal bool UsesSameElement(ElementAssignmentConflictCheck check)
        {
            if (controllerMap.controllerType == ControllerType.Keyboard)
            {
                return keyCode == check.keyboardKey && modifierKeyFlags == check.modifierKeyFlags;
            }
            if (elementIdentifierId != check.elementIdentifierId)
            {
                return false;
            }
            return axisRange == AxisRange.Full || check.axisRange == AxisRange.Full || axisRange == check.axisRange;
        }
    }
}
