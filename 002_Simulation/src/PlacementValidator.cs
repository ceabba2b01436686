using Svelto.IoC;

internal sealed class PlacementValidator
{
	[Inject]
	internal IPlacementRule PlacementRule { private get; set; }

	public bool CanPlace(Mothership.GhostCube ghost)
	{
		return this.PlacementRule.CheckPlacement(ghost);
	}
}
