/*
 * Describes an EMP-stunnable entity as three nodes: a stunnable machine node, a view node and a
 * render node, built from the constructor's implementors. The builder array is created once,
 * statically, and shared by all instances.
 */
using Svelto.ECS;

internal sealed class EmpStunnableEntityDescriptor : Svelto.ECS.EntityDescriptor
{
	private static readonly Svelto.ECS.INodeBuilder[] nodeBuilders;

	public EmpStunnableEntityDescriptor(params object[] implementors) : base(nodeBuilders, implementors)
	{
	}

	static EmpStunnableEntityDescriptor()
	{
		nodeBuilders = new Svelto.ECS.INodeBuilder[] { new Svelto.ECS.NodeBuilder<StunnableMachineNode>() { }, new Svelto.ECS.NodeBuilder<ViewNode>() { }, new Svelto.ECS.NodeBuilder<RenderNode>() { } };
	}
}
