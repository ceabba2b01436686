/// <summary>
/// Read-only float hit cost supplied by the implementing object.
/// </summary>
internal interface IHitCostSource
{
    float hitCost { get; }
}
