/*
 * Activates cloak items in response to two events: an item node's activation-confirmed signal and
 * a machine's flag-changed signal that carries fire arguments. Add and Remove subscribe or
 * unsubscribe the matching handler by node type, so a node stays attached until it is removed.
 * Both paths end in ActivateCloak. It dispatches the item's activated event and stamps the current
 * time on the lobby node found for the item's category and size group. The node database must be
 * set through nodesDB before any event arrives.
 */
using System;
using Svelto.DataStructures;
using Svelto.ECS;
using UnityEngine;

internal sealed class CloakModuleEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
	private IEngineNodeDB GetNodesDB()
	{
		return this.nodesDatabase;
	}

	public IEngineNodeDB nodesDB
	{
		set
		{
			this.nodesDatabase = value;
		}
	}

	public Type[] AcceptedNodes()
	{
		return new Type[]
		{
			typeof(ciy),
			typeof(MachineEntityNode2)
		};
	}

	public void Add(INode node)
	{
		// The type checks are exclusive, and a node of neither type is ignored.
		if (node is ciy)
		{
			ciy itemNode = node as ciy;
			itemNode.acbr.activationConfirmed.subscribers += new Action<StatsState, int>(this.OnActivationConfirmed);
			return;
		}
		if (node is MachineEntityNode2)
		{
			MachineEntityNode2 machineNode = node as MachineEntityNode2;
			machineNode.ownership.GetOnFlagChanged().subscribers += new Action<FireEventArgs, int>(this.OnWeaponFired);
		}
	}

	public void Remove(INode node)
	{
		if (node is ciy)
		{
			ciy itemNode = node as ciy;
			// A fresh delegate still unsubscribes, because delegates to the same method on the
			// same instance compare equal.
			itemNode.acbr.activationConfirmed.subscribers -= new Action<StatsState, int>(this.OnActivationConfirmed);
			return;
		}
		if (node is MachineEntityNode2)
		{
			MachineEntityNode2 machineNode = node as MachineEntityNode2;
			machineNode.ownership.GetOnFlagChanged().subscribers -= new Action<FireEventArgs, int>(this.OnWeaponFired);
		}
	}

	private void OnWeaponFired(FireEventArgs args, int machineId)
	{
		FasterReadOnlyListCast<INode, ciy> fasterReadOnlyListCast = this.GetNodesDB().QueryNodes<ciy>();
		for (int i = 0; i < fasterReadOnlyListCast.Count; i++)
		{
			ciy itemNode = fasterReadOnlyListCast[i];
			// Only the first matching cloak module on the firing machine is activated, because the
			// loop stops there.
			if (itemNode.acbm.machineId == machineId && itemNode.acbn.itemDescriptor.itemCategory == ItemCategory.CloakModule)
			{
				this.ActivateCloak(itemNode);
				break;
			}
		}
	}

	private void OnActivationConfirmed(StatsState state, int nodeId)
	{
		ciy itemNode;
		if (this.GetNodesDB().QueryNode<ciy>(nodeId, out itemNode))
		{
			this.ActivateCloak(itemNode);
		}
	}

	private void ActivateCloak(ciy itemNode)
	{
		int num = itemNode.ID;
		itemNode.acbq.GetOnActivated().Dispatch(ref num);
		ItemDescriptor itemDescriptor = itemNode.acbn.itemDescriptor;
		int groupID = EntityGroupMapper.GetGroupId(itemDescriptor.itemCategory, itemDescriptor.itemSize);
		LobbyNode lobbyNode;
		// If no lobby node exists for the group id, the activated event has already fired but no
		// time is recorded.
		if (this.GetNodesDB().QueryNode<LobbyNode>(groupID, out lobbyNode))
		{
			lobbyNode.session.SetLastTime(Time.time);
		}
	}

	private IEngineNodeDB nodesDatabase;
}
