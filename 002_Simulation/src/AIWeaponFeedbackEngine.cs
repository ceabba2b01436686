/*
 * Routes "shot is going to be fired" notifications from the local player's weapons to the AI bots'
 * shooting-feedback components. Add subscribes to the movement state of weapon nodes owned by this
 * client and records each AI agent's feedback component by player id, and Remove undoes both. When
 * a movement state notifies, the handler looks up the EmptyOperationRequest node for the given id
 * and dispatches on the component mapped to that node's cooldown owner id. nodesDB must be set
 * before any notification arrives, because the handler reads it through GetNodesDB.
 */
using System.Collections.Generic;
using Simulation.SinglePlayer;
using Svelto.ECS;

sealed class AIWeaponFeedbackEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    public System.Type[] AcceptedNodes()
    {
        return new System.Type[] { typeof(AIAgentDataComponentsNode), typeof(EmptyOperationRequest) };
    }

    public void Add(INode node)
    {
        if(node is EmptyOperationRequest)
        {
            EmptyOperationRequest n = node as EmptyOperationRequest;
            // Only weapons owned by this client are subscribed, so other players' weapons never
            // reach the handler.
            if (n.cooldown.weaponOwnedByMe)
                n.physics.GetMovementState().subscribers += LocalAgentMovementStateChanged;
        }
        else
            if (node is ConfigHolder)
            {
                ConfigHolder n = node as ConfigHolder;
                if (n.cooldown.weaponOwnedByMe)
                    n.physics.GetMovementState().subscribers += LocalAgentMovementStateChanged;
            }
            else
                if(node is AIAgentDataComponentsNode)
                {
                    var agent = node as AIAgentDataComponentsNode;
                    // Dictionary.Add throws if a second agent registers with a playerId that is
                    // already mapped.
                    _weaponFeedbackBotsMapping.Add(agent.aiBotIdData.playerId, agent.aiWeaponShootingFeedbackComponent);
                }
    }

    public void Remove(INode node)
    {
        if (node is EmptyOperationRequest)
        {
            EmptyOperationRequest n = node as EmptyOperationRequest;
            n.physics.GetMovementState().subscribers -= LocalAgentMovementStateChanged;
        }
        else if (node is AIAgentDataComponentsNode)
        {
            var agent = node as AIAgentDataComponentsNode;
            _weaponFeedbackBotsMapping.Remove(agent.aiBotIdData.playerId);
        }
    }

    public IEngineNodeDB nodesDB { set { _nodesDB = value; } }

    public IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    void LocalAgentMovementStateChanged(IHealthSource source, int localPlayerId)
    {
        EmptyOperationRequest node;

        // If no node is registered under localPlayerId, the notification is silently dropped.
        if (GetNodesDB().QueryNode<EmptyOperationRequest>(localPlayerId, out node))
        {
            int playerID = node.cooldown.ownerId;

            // The indexer throws KeyNotFoundException when no bot is mapped to the owner id. The
            // id is copied to a local because Dispatch takes it by ref.
            _weaponFeedbackBotsMapping[node.cooldown.ownerId].shotIsGoingToBeFired.Dispatch(ref playerID);
        }
    }

    IEngineNodeDB _nodesDB;
    Dictionary <int, IAIWeaponShootingFeedbackComponent> _weaponFeedbackBotsMapping = new Dictionary<int, IAIWeaponShootingFeedbackComponent> ();
}
