using System;

namespace Svelto.ECS
{
	public abstract class SingleNodeEngine<TNodeType> : INodesEngine where TNodeType : class, INode
	{
		Type[] INodesEngine.AcceptedNodes()
		{
			return _acceptedNodes;
		}

		void INodeEngine<INode>.Add(INode obj)
		{
			Add((TNodeType)obj);
		}

		void INodeEngine<INode>.Remove(INode obj)
		{
			Remove((TNodeType)obj);
		}

		protected abstract void Add(TNodeType node);

		protected abstract void Remove(TNodeType node);

		static readonly Type[] _acceptedNodes = { typeof(TNodeType) };
	}
}
