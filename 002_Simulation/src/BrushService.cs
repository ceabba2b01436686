using Svelto.IoC;

internal sealed class BrushService
{
	[Inject]
	internal CubeWorld cubeWorld { private get; set; }

	[Inject]
	internal ColorSelectionModel colorState { private get; set; }

	[Inject]
	internal CubeColorManager cubeColors { private get; set; }

	public bool Paint(Int3 cell)
	{
		CubeCell cubeCell = this.cubeWorld.GetCubeEntry(cell);
		if (cubeCell == null)
			return false;
		Block block = cubeCell.GetBlock();
		block.colourIndex = this.colorState.GetLevel();
		block.colour = this.colorState.GetStyle();
		this.cubeColors.SetCubeColor(block, block.colour);
		return true;
	}
}
