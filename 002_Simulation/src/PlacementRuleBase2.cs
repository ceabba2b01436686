internal class PlacementRuleBase2 : IPlacementRule
{
	protected InvalidPlacementObservable InvalidPlacementDispatcher { get; private set; }

	public PlacementRuleBase2(InvalidPlacementObservable a)
	{
		this.InvalidPlacementDispatcher = a;
	}

	public virtual bool IsValidPlacement(Mothership.GhostCube a)
	{
		return true;
	}

	public virtual bool CheckPlacement(Mothership.GhostCube a)
	{
		return true;
	}
}
