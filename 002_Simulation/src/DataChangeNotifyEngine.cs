/*
 * Subscribes to each VehicleNode4 chassis's change notifications while the node is registered, and
 * feeds each reported flag back to that node's chassis.
 */
using Svelto.ECS;

internal sealed class DataChangeNotifyEngine : SingleNodeEngine<VehicleNode4>, IEngine, IQueryableNodeEngine
{
	private IEngineNodeDB nodesDb;

	public IEngineNodeDB nodesDB
	{
		set
		{
			nodesDb = value;
		}
	}

	public DataChangeNotifyEngine()
	{
	}

	protected override void Add(VehicleNode4 node)
	{
		node.chassis.__nbe127533fcfa31a424803142().NotifyOnDataChange(OnDataChanged);
	}

	protected override void Remove(VehicleNode4 node)
	{
		node.chassis.__nbe127533fcfa31a424803142().StopNotifyOnDataChange(OnDataChanged);
	}

	private void OnDataChanged(int nodeId, bool value)
	{
		// Nodes are looked up by id, so a notification for a node that is no longer in the
		// database is dropped.
		if (GetNodesDB().QueryNode<VehicleNode4>(nodeId, out var node))
		{
			node.chassis.__n20ffb7b6d6c5421c077f8e3f(value);
		}
	}

	private IEngineNodeDB GetNodesDB()
	{
		return nodesDb;
	}
}
