internal abstract class PlacementRuleBase
{
}
