// Stand-in for Rewired's ElementAssignmentConflictCheck.
using UnityEngine;

namespace Rewired
{
    public struct ElementAssignmentConflictCheck
    {
        public ElementAssignmentConflictCheck(int playerId, ControllerType controllerType, int controllerId, int controllerMapId, ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange, KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert)
        {
            this.playerId = playerId;
            this.controllerType = controllerType;
            this.controllerId = controllerId;
            this.controllerMapId = controllerMapId;
            this.elementMapId = -1;
            this.elementType = elementType;
            this.elementIdentifierId = elementIdentifierId;
            this.axisRange = axisRange;
            this.keyboardKey = keyboardKey;
            this.modifierKeyFlags = modifierKeyFlags;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.invert = invert;
        }

        public int playerId;
        public ControllerType controllerType;
        public int controllerId;
        public int controllerMapId;
        public int elementMapId;
        public ControllerElementType elementType;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public KeyCode keyboardKey;
        public ModifierKeyFlags modifierKeyFlags;
        public int actionId;
        public Pole axisContribution;
        public bool invert;

        public ElementAssignment ToElementAssignment()
        {
            ElementAssignment assignment = new ElementAssignment();
            assignment.elementMapId = elementMapId;
            assignment.elementType = elementType;
            assignment.elementIdentifierId = elementIdentifierId;
            assignment.axisRange = axisRange;
            assignment.keyboardKey = keyboardKey;
            assignment.modifierKeyFlags = modifierKeyFlags;
            assignment.actionId = actionId;
            assignment.axisContribution = axisContribution;
            assignment.invert = invert;
            return assignment;
        }
    }
}
