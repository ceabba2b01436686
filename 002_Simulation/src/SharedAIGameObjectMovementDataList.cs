/*
 * Shared variable for a FasterList of AIAgentDataComponentsNode; the implicit operator wraps a
 * list in a new instance so a list can be assigned directly.
 */
using BehaviorDesigner.Runtime;
using Svelto.DataStructures;
using Simulation.SinglePlayer;

[System.Serializable]
internal sealed class SharedAIGameObjectMovementDataList : SharedVariable<FasterList<AIAgentDataComponentsNode>>
{
    public static implicit operator SharedAIGameObjectMovementDataList(FasterList<AIAgentDataComponentsNode> value)
    {
        return new SharedAIGameObjectMovementDataList{Value = value};
    }
}
