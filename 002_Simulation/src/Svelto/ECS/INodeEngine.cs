namespace Svelto.ECS
{
	public interface INodeEngine<in TNodeType> : IEngine where TNodeType : INode
	{
		void Add(TNodeType obj);

		void Remove(TNodeType obj);
	}
}
