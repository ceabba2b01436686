/*
 * Groups HealthNodes by door ID and switches each node between its support parent object and its
 * regular parent object. When exactly one node in a group is active in the hierarchy, that node
 * shows its support parent. Otherwise every node in the group shows its regular parent. A group is
 * re-evaluated when a node is added or removed and when a node's visibility event fires. nodesDB
 * must be set before any visibility event, because the handler looks nodes up through it.
 */
using System;
using System.Collections.Generic;

using Svelto.DataStructures;
using Svelto.ECS;
using UnityEngine;

using Object = UnityEngine.Object;

internal sealed class ParentSwitchEngine : SingleNodeEngine<HealthNode>, IQueryableNodeEngine
{
	IEngineNodeDB _nodesDB;
	Dictionary<int, FasterList<HealthNode>> _nodes = new Dictionary<int, FasterList<HealthNode>>();

	IEngineNodeDB GetNodesDB()
	{
		return _nodesDB;
	}

	public IEngineNodeDB nodesDB {
		set {
			_nodesDB = value;
		}
	}
	protected override void Add(HealthNode node)
	{
		FasterList<HealthNode> nodesWithCoord;
		var doorID = node.doorComponent.GetDoorID();
		if (!_nodes.TryGetValue(doorID, out nodesWithCoord))
		{
			_nodes[doorID] = nodesWithCoord = new FasterList<HealthNode>();
		}
		nodesWithCoord.Add(node);

		HandleVisibilityForDoorID(doorID);
		// The event is subscribed after the first evaluation, so the new node's own state is
		// applied right away.
		node.visibilityComponent.GetVisibilityChanged().subscribers += HandleVisibilityChange;
	}

	protected override void Remove(HealthNode node)
	{
		var doorID = node.doorComponent.GetDoorID();
		FasterList<HealthNode> nodesWithCoord;
		if (_nodes.TryGetValue(node.doorComponent.GetDoorID(), out nodesWithCoord))
		{
			nodesWithCoord.Remove(node);
			if (nodesWithCoord.Count == 0)
			{
				// Empty groups are dropped, so a later lookup for that door finds nothing and
				// changes nothing.
				_nodes.Remove(doorID);
			}
		}
		// The group is re-evaluated after removal, so a node left alone there can switch to its
		// support parent.
		HandleVisibilityForDoorID(doorID);
		node.visibilityComponent.GetVisibilityChanged().subscribers -= HandleVisibilityChange;
	}

	void HandleVisibilityChange(FaceChangeEvent arg1, int visibilityID)
	{
		HealthNode node;
		if (GetNodesDB().QueryNode(visibilityID, out node))
		{
			var doorID = node.doorComponent.GetDoorID();
			// A node that turns visible while on its support parent is moved to the regular parent
			// first, and the group check below may switch it back.
			if (node.visibilityComponent.IsVisible() && node.supportParentComponent.supportParent.activeSelf)
			{
				node.supportParentComponent.supportParent.SetActive(false);
				node.regularParentComponent.regularParent.SetActive(true);
			}
			HandleVisibilityForDoorID(doorID);
		}
	}

	void HandleVisibilityForDoorID(int doorID)
	{
		var found = 0;
		HealthNode foundNode = null;
		FasterList<HealthNode> nodesAtDoorID;
		if (_nodes.TryGetValue(doorID, out nodesAtDoorID))
		{
			for (var i = 0; i < nodesAtDoorID.Count; i++)
			{
				var currNode = nodesAtDoorID[i];
				if (currNode.gameObjectComponent.T.gameObject.activeInHierarchy)
				{
					if (found == 0)
					{
						foundNode = currNode;
					}
					found++;
				}
			}

			// Example: three nodes with only the second active gives found = 1, so the second node
			// shows its support parent. In this branch the other nodes are not touched.
			var single = found == 1;
			if (single && foundNode != null)
			{
				foundNode.supportParentComponent.supportParent.SetActive(true);
				foundNode.regularParentComponent.regularParent.SetActive(false);
			}

			else
			{
				for (var i = 0; i < nodesAtDoorID.Count; i++)
				{
					var currNode = nodesAtDoorID[i];
					var supportParentGO = currNode.supportParentComponent.supportParent;
					var regularParentGO = currNode.regularParentComponent.regularParent;

					// With single false here, only nodes still showing a support parent are
					// switched, to the regular parent.
					if (supportParentGO.activeSelf != single)
					{
						supportParentGO.SetActive(single);
						regularParentGO.SetActive(!single);
					}
				}
			}
		}
	}
}
