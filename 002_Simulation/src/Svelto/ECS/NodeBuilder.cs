using System;

namespace Svelto.ECS
{
	public class NodeBuilder<NodeType> : INodeBuilder where NodeType : NodeWithID, new()
	{
		public INode Build(int ID)
		{
			NodeType node = new NodeType();
			node.SetID(ID);
			return node;
		}

		public Type GetNodeType()
		{
			return typeof(NodeType);
		}
	}
}
