internal interface IHitCostComponent
{
    float hitCost { get; }
}
