/*
 * Placement rule that asks CubeLocationService whether the ghost cube's current cube type fits at
 * its final grid position and rotation.
 */
using Mothership;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using UnityEngine;

internal sealed class GhostCubePlacementRule : PlacementRuleBase2
{
	private CubeLocationService placementValidator;

	[Svelto.IoC.Inject]
	internal CubeLocationService PlacementValidator
	{
		private get
		{
			return this.placementValidator;
		}
		set
		{
			this.placementValidator = value;
		}
	}

	public GhostCubePlacementRule(InvalidPlacementObservable a) : base(a)
	{
	}
	/// <summary>
	/// Returns the service's answer alone, with no error dispatch and without consulting the base
	/// rule.
	/// </summary>
	public override bool IsValidPlacement(Mothership.GhostCube a)
	{
		Vector3 position = a.finalGridPos.ToVector3();
		CubeTypeID id = a.currentCube;
		Quaternion finalCubeRotation = a.GetFinalCubeRotation();
		if (this.PlacementValidator.CanPlace(position, finalCubeRotation, id))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// A cube the service accepts must still pass the base rule. For a rejected cube, the method
	/// fetches the specific error for the same position, rotation and type and dispatches it before
	/// returning false.
	/// </summary>
	public override bool CheckPlacement(Mothership.GhostCube a)
	{
		Vector3 position = a.finalGridPos.ToVector3();
		CubeTypeID id = a.currentCube;
		Quaternion finalCubeRotation = a.GetFinalCubeRotation();
		if (this.PlacementValidator.CanPlace(position, finalCubeRotation, id))
		{
			return base.CheckPlacement(a);
		}
		InvalidPlacementType argument = this.PlacementValidator.GetPlacementError(position, finalCubeRotation, id);
		InvalidPlacementDispatcher.Dispatch(ref argument);
		return false;
	}
}
