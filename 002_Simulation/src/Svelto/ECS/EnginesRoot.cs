using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

namespace Svelto.ECS
{
	public class EnginesRoot : IEnginesRoot, IEntityFactory
	{
		public EnginesRoot()
		{
			_nodesDB = new NodeDatabase(_nodesByType, _nodesByTypeAndID, _nodesInGroups);
		}

		public void AddEngine(IEngine engine)
		{
			IQueryableNodeEngine queryableEngine = engine as IQueryableNodeEngine;
			if (queryableEngine != null)
				queryableEngine.nodesDB = _nodesDB;

			INodesEngine nodesEngine = engine as INodesEngine;
			if (nodesEngine == null)
				return;

			Type[] acceptedNodes = nodesEngine.AcceptedNodes();
			for (int i = 0; i < acceptedNodes.Length; i++)
			{
				Type nodeType = acceptedNodes[i];
				FasterList<INodeEngine<INode>> engines;
				if (_enginesByNodeType.TryGetValue(nodeType, out engines) == false)
				{
					engines = new FasterList<INodeEngine<INode>>();
					_enginesByNodeType.Add(nodeType, engines);
				}

				engines.Add(nodesEngine);

				FasterList<INode> existingNodes;
				if (_nodesByType.TryGetValue(nodeType, out existingNodes))
				{
					INode[] nodes = existingNodes.ToArray();
					for (int j = 0; j < nodes.Length; j++)
						nodesEngine.Add(nodes[j]);
				}
			}
		}

		public void BuildEntity(int ID, EntityDescriptor descriptor)
		{
			FasterList<INode> nodes = descriptor.BuildNodes(ID);

			FasterList<INode> entityNodes;
			if (_nodesByEntity.TryGetValue(ID, out entityNodes) == false)
			{
				entityNodes = new FasterList<INode>();
				_nodesByEntity.Add(ID, entityNodes);
			}

			for (int i = 0; i < nodes.Count; i++)
				AddNode(ID, nodes[i], entityNodes);

			object[] implementors = descriptor.implementors;
			if (implementors != null)
			{
				for (int i = 0; i < implementors.Length; i++)
				{
					IRemoveEntityComponent removeComponent = implementors[i] as IRemoveEntityComponent;
					if (removeComponent != null)
						removeComponent.removeEntity = () => RemoveEntity(ID);
				}
			}
		}

		public void BuildEntity(GameObject holderObject)
		{
			IEntityDescriptorHolder holder = holderObject.GetComponent<IEntityDescriptorHolder>();
			if (holder != null)
				BuildEntity(holderObject.GetInstanceID(), holder.BuildDescriptorType(holderObject.GetComponents<MonoBehaviour>()));
		}

		public void RemoveEntity(int ID)
		{
			FasterList<INode> entityNodes;
			if (_nodesByEntity.TryGetValue(ID, out entityNodes) == false)
				return;

			_nodesByEntity.Remove(ID);

			for (int i = 0; i < entityNodes.Count; i++)
				RemoveNode(ID, entityNodes[i]);
		}

		void AddNode(int ID, INode node, FasterList<INode> entityNodes)
		{
			Type nodeType = node.GetType();

			FasterList<INode> nodes;
			if (_nodesByType.TryGetValue(nodeType, out nodes) == false)
			{
				nodes = new FasterList<INode>();
				_nodesByType.Add(nodeType, nodes);
			}

			nodes.Add(node);

			Dictionary<int, INode> nodesByID;
			if (_nodesByTypeAndID.TryGetValue(nodeType, out nodesByID) == false)
			{
				nodesByID = new Dictionary<int, INode>();
				_nodesByTypeAndID.Add(nodeType, nodesByID);
			}

			nodesByID[ID] = node;
			entityNodes.Add(node);

			FasterList<INodeEngine<INode>> engines;
			if (_enginesByNodeType.TryGetValue(nodeType, out engines))
			{
				INodeEngine<INode>[] targets = engines.ToArray();
				for (int i = 0; i < targets.Length; i++)
					targets[i].Add(node);
			}
		}

		void RemoveNode(int ID, INode node)
		{
			Type nodeType = node.GetType();

			FasterList<INode> nodes;
			if (_nodesByType.TryGetValue(nodeType, out nodes))
				nodes.UnorderredRemove(node);

			Dictionary<int, INode> nodesByID;
			INode indexedNode;
			if (_nodesByTypeAndID.TryGetValue(nodeType, out nodesByID) && nodesByID.TryGetValue(ID, out indexedNode) && indexedNode == node)
				nodesByID.Remove(ID);

			FasterList<INodeEngine<INode>> engines;
			if (_enginesByNodeType.TryGetValue(nodeType, out engines))
			{
				INodeEngine<INode>[] targets = engines.ToArray();
				for (int i = 0; i < targets.Length; i++)
					targets[i].Remove(node);
			}
		}

		readonly Dictionary<Type, FasterList<INode>> _nodesByType = new Dictionary<Type, FasterList<INode>>();
		readonly Dictionary<Type, Dictionary<int, INode>> _nodesByTypeAndID = new Dictionary<Type, Dictionary<int, INode>>();
		readonly Dictionary<Type, FasterList<INode>> _nodesInGroups = new Dictionary<Type, FasterList<INode>>();
		readonly Dictionary<int, FasterList<INode>> _nodesByEntity = new Dictionary<int, FasterList<INode>>();
		readonly Dictionary<Type, FasterList<INodeEngine<INode>>> _enginesByNodeType = new Dictionary<Type, FasterList<INodeEngine<INode>>>();
		readonly IEngineNodeDB _nodesDB;
	}
}
