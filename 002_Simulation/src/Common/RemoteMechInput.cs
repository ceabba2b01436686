using UnityEngine;

namespace Common
{
	internal sealed class RemoteMechInput : MechInputHandler
	{
		public RemoteMechInput(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input)
			: base(root, machineRegistry, input, LayerMasks.GroundContactMask)
		{
		}
	}
}
