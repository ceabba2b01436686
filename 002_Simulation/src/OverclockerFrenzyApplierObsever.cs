/*
 * Turns a requested item category into a weapon activation for the local player. The engine
 * subscribes to the ItemCategoryObserver in its constructor and unsubscribes on framework
 * destruction. It keeps the energy timer of the latest PlatoonNode, and on each request it queries
 * InterventionNodes from the node database set through nodesDB. ToggleState is only a flag that
 * starts enabled.
 */
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class ToggleState
{
	public bool isEnabled = true;
}

internal sealed class WeaponTriggerEngine: IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
	private ItemCategoryObserver _playerMoveIntervention;
	private ItemTimer _playerMoveSpeed;
	private Svelto.ServiceLayer.IServiceRequestFactory _serviceFactory;
	private IEngineNodeDB _enginesDB;
	
	/// <summary>
	/// Subscribing here means requests can arrive before nodesDB or a PlatoonNode is set, and
	/// handling a request needs both.
	/// </summary>
	public WeaponTriggerEngine(ItemCategoryObserver playerMoveIntervention)
	{
		_playerMoveIntervention = playerMoveIntervention;
		_playerMoveIntervention.AddAction(MoveInterventionObserver);
	}
	
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		_playerMoveIntervention.RemoveAction(MoveInterventionObserver);
	}
	
	System.Type[] INodesEngine.AcceptedNodes()
	{
		return new[] { typeof(InterventionNode), typeof(PlatoonNode) };
	}

	void INodeEngine<INode>.Add(INode nodeEntityViewsEngine)
	{
		// InterventionNodes are not cached here; they are queried from the database on each
		// request.
		if (nodeEntityViewsEngine is PlatoonNode)
		{
			var playerMoveSpeedNode = nodeEntityViewsEngine as PlatoonNode;
			_playerMoveSpeed = playerMoveSpeedNode.vehicle;
		}
	}

	void INodeEngine<INode>.Remove(INode nodeEntityViewsEngine)
	{
		if (nodeEntityViewsEngine is PlatoonNode)
		{
			_playerMoveSpeed = null;
		}
	}
	
	[Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequests
	{
		private get { return _serviceFactory; } 
		set { _serviceFactory = value; }
	}
	
	/// <summary>
	/// Walks the nodes of the requested category owned by the local player and dispatches at most
	/// one event, returning right after it. A node that meets none of the three outcomes, or has no
	/// LobbyNode, lets the loop go on to the next node.
	/// </summary>
	private void MoveInterventionObserver(ref ItemCategory itemCategory)
	{
        InterventionNode node;
        var numberOfNodes = GetNodesDB().QueryNodes<InterventionNode>();
        
        for (int i = 0; i < numberOfNodes.Count; i++)
        {
            node = numberOfNodes[i];
            if (node.Weapon.itemDescriptor.itemCategory == itemCategory)
            {
                if(node.Owner.weaponOwnedByMe)
                {
                    var descriptor = node.Weapon.itemDescriptor;
                    var id = EntityGroupMapper.GetGroupId(descriptor.itemCategory, descriptor.itemSize);
                    LobbyNode weaponExt;

                    if (GetNodesDB().QueryNode<LobbyNode>(id, out weaponExt))
                    {
                        var lastIntervention = weaponExt.session.GetLastTime();
                        // A positive cost needs enough stored energy, so cost 20 with 15 stored
                        // fails. A zero or negative cost only needs the timer below full, so
                        // percent 1 fails.
                        var shouldIntervene = (node.Energy.GetEnergyCost() > 0 && node.Energy.GetEnergyCost() <= _playerMoveSpeed.GetValue()) ||
                            (node.Energy.GetEnergyCost() <= 0 && _playerMoveSpeed.GetPercent() < 1);
                        // A last time of 0 counts as never used, so the first activation skips the
                        // cooldown check.
                        if (lastIntervention == 0 ||
                        Time.time >= lastIntervention + node.Cooldown.GetDuration())
                        {
                            if (!node.State.IsBlocked() && shouldIntervene &&
                                !node.Status.IsActive())
                            {
                                var nid = node.ID;
                                node.Dispatcher.activate.Dispatch(ref nid);
                                return;
                            }
                        }
                        // Reached when activation was refused; the cooldown message takes priority
                        // over the power message.
                        if (Time.time < lastIntervention + node.Cooldown.GetDuration())
                        {
                            node.Events.cooldownStillActive.Dispatch(ref itemCategory);
                            return;
                        }
                        if(!shouldIntervene)
                        {
                            node.Events.notEnoughPower.Dispatch(ref itemCategory);
                            return;
                        }
					}
                }
            }
        }
	}

    private IEngineNodeDB GetNodesDB()
    {
        return _enginesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _enginesDB = value; }
    }
}
