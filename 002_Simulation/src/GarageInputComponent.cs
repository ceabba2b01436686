using Mothership;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class GarageInputComponent : IComponent, IInjectionListener, IMouseButtonListener, IEditingInputHandler, IEditingHandler
{
	private GhostCube _ghostCube;

	[Inject]
	internal BuildCursorComponent cursor { private get; set; }

	[Inject]
	internal CubePlacementHelper placementHelper { private get; set; }

	[Inject]
	internal CubeRotationService rotationService { private get; set; }

	[Inject]
	internal EditModeService editMode { private get; set; }

	[Inject]
	internal ColorSelectionModel cubeSelection { private get; set; }

	[Inject]
	internal GhostCubeProvider ghostCubes { private get; set; }

	[Inject]
	internal BrushService brush { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		this.ghostCubes.AddGhostCubeListener(ghost => this._ghostCube = ghost);
	}

	public void HandleMouseInput(MouseClickInfo info)
	{
		if (info.state != MouseButtonState.CLICK || this._ghostCube == null || !this.cursor.Aim(this._ghostCube, info.position))
			return;
		if (this.editMode.GetCurrentMode() == EditModeService.PlacementMode.Paint)
		{
			if (info.button == MouseButton.LEFT)
				this.brush.Paint(this.cursor.adjacentCell);
		}
		else if (info.button == MouseButton.LEFT)
		{
			this._ghostCube.currentCube = this.cubeSelection.GetCubeType();
			this.placementHelper.PlaceCube(this._ghostCube, this.cursor);
		}
		else if (info.button == MouseButton.RIGHT)
		{
			this.placementHelper.RemoveCube(this.cursor);
		}
	}

	public void HandleEditingInput(EditingInputState input)
	{
		if (this.IsBuilding() && input[EditingInputAxis.ROTATE_CUBE] != 0f)
			this.rotationService.Rotate(this._ghostCube, input[EditingInputAxis.ROTATE_CUBE]);
	}

	private bool IsBuilding()
	{
		return this._ghostCube != null && this.editMode.GetCurrentMode() == EditModeService.PlacementMode.Build;
	}
}
