using System;

namespace Svelto.ECS
{
	public interface INodeBuilder
	{
		INode Build(int ID);

		Type GetNodeType();
	}
}
