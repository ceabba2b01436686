// Stand-in for Rewired's ElementAssignment.
using UnityEngine;

namespace Rewired
{
    public struct ElementAssignment
    {
        public int elementMapId;
        public ControllerElementType elementType;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public KeyCode keyboardKey;
        public ModifierKeyFlags modifierKeyFlags;
        public int actionId;
        public Pole axisContribution;
        public bool invert;
    }
}
