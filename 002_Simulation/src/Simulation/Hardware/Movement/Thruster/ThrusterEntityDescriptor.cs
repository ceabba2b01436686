using Svelto.ECS;

namespace Simulation.Hardware.Movement.Thruster
{
	internal sealed class ThrusterEntityDescriptor : EntityDescriptor
	{
		static readonly INodeBuilder[] _nodesToBuild;

		public ThrusterEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
		{ }

		static ThrusterEntityDescriptor()
		{
			_nodesToBuild = new INodeBuilder[]
			{
				new NodeBuilder<VehicleNode2>(),
			};
		}
	}
}
