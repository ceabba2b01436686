using Svelto.ECS;

internal sealed class VehicleStatsNode : NodeWithID
{
}
