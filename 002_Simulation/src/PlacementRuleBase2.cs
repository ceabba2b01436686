internal class PlacementRuleBase2 : IPlacementRule
{
	protected InvalidPlacementObservable InvalidPlacementDispatcher { get; private set; }

	public PlacementRuleBase2(InvalidPlacementObservable a)
	{
		this.InvalidPlacementDispatcher = a;
	}

	public virtual bool IsValidPlacement(Mothership.GhostCube a)
	{
		return a.cubeCaster != null && a.cubeCaster.canPlace;
	}

	public virtual bool CheckPlacement(Mothership.GhostCube a)
	{
		if (a.cubeCaster != null && (a.cubeCaster.ghostIntersectsCubes || a.cubeCaster.ghostIntersectsGhost))
		{
			InvalidPlacementType argument = a.cubeCaster.ghostIntersectsCubes ? InvalidPlacementType.AttemptPlaceCube_OverlappingCubes : InvalidPlacementType.AttemptPlaceCube_OverlappingMirrorGhost;
			this.InvalidPlacementDispatcher.Dispatch(ref argument);
			return false;
		}
		return this.IsValidPlacement(a);
	}
}
