/*
 * Pauses AI control of a machine while it is stunned. The stun event of each added MachineStunNode
 * is subscribed to OnMachineStunned and unsubscribed when the node is removed. The handler finds
 * the AI agent node by machine id. When stunned it disables the behaviour tree and zeroes the
 * inputs; otherwise it enables the tree again.
 */
using System;
using Simulation;
using Simulation.SinglePlayer;
using Svelto.ECS;

sealed class MachineStunEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    IEngineNodeDB _nodesDB;

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(MachineStunNode) };
    }

    public void Add(INode node)
    {
        if (node is MachineStunNode)
        {
            MachineStunNode stunNode = node as MachineStunNode;
            stunNode.stunComponent.machineStunned.subscribers += new Action<IMachineStunComponent, int>(OnMachineStunned);
        }
    }

    public void Remove(INode node)
    {
        if (node is MachineStunNode)
        {
            MachineStunNode stunNode = node as MachineStunNode;
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added in Add.
            stunNode.stunComponent.machineStunned.subscribers -= new Action<IMachineStunComponent, int>(OnMachineStunned);
        }
    }

    IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    void OnMachineStunned(IMachineStunComponent stunComponent, int machineId)
    {
        AIAgentDataComponentsNode agentNode;

        // Machines with no AIAgentDataComponentsNode under this id are ignored.
        if (GetNodesDB().QueryNode<AIAgentDataComponentsNode>(machineId, out agentNode))
        {
            if (stunComponent.stunned)
            {
                agentNode.agentBehaviorTreeComponent.aiAgentBehaviorTree.enabled = false;
                // Clears fire, both movement axes and pulseAR, so input values set before the stun
                // are not kept.
                ResetInput(agentNode.aiInputWrapper);
            }
            else
            {
                agentNode.agentBehaviorTreeComponent.aiAgentBehaviorTree.enabled = true;
            }
        }
    }

    void ResetInput(IAIInputWrapper input)
    {
        input.fire1 = 0f;
        input.forwardAxis = 0f;
        input.horizontalAxis = 0f;
        input.pulseAR = false;
    }
}
