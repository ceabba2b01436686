using System;

namespace Svelto.ECS
{
	public interface INodesEngine : INodeEngine<INode>
	{
		Type[] AcceptedNodes();
	}
}
