internal interface IPlacementRule
{
	bool IsValidPlacement(Mothership.GhostCube a);

	bool CheckPlacement(Mothership.GhostCube a);
}
