/*
 * Command that recentres the cube model on the grid. It measures the model's offset in x and z
 * and, when the grid rules allow, shifts the active blocks by that offset. When the shift is
 * refused, it plays a different sound instead.
 */
using Svelto.Command;

internal sealed class CubeRotateCommand : ICommand, IInjectableCommand<string>
{
    private GameSessionState machineProvider;
    private CubeWorld cubeProvider;
    private GridMover gridProvider;

	public CubeRotateCommand()
	{
	}

	[Svelto.IoC.Inject]
	internal GameSessionState MachineProvider
	{
		private get
		{
			return this.machineProvider;
		}
		set
		{
			machineProvider = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal CubeWorld CubeProvider
	{
		private get
		{
			return this.cubeProvider;
		}
		set
		{
			cubeProvider = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal GridMover GridProvider
	{
		private get
		{
			return this.gridProvider;
		}
		set
		{
			gridProvider = value;
		}
	}

	public void Execute()
	{
		var machineModel = CubeProvider.ExportModel();
		var vector = CubeProvider.ComputeModelOffset(machineModel);
		// The casts truncate toward zero and height is ignored, so an offset of (2.7, 5, -1.2)
		// becomes (2, 0, -1). Offsets under one cell in both axes do nothing.
		var int3 = new Int3((int)vector.x, 0, (int)vector.z);
		if (int3 != Int3.zero)
		{
			var blocks = CubeProvider.GetActiveBlocks();
			if (GridProvider.CanShiftWithRules(blocks, int3))
			{
				Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.SubMenuSwap));
                GridProvider.LoadBlocks(blocks, int3);
			}
			else
			{
				Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.CubeRotate));
			}
		}
	}

	/// <summary>
	/// The string is ignored.
	/// </summary>
	public ICommand Inject(string value)
	{
		return this;
	}
}
