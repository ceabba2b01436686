internal interface StateComponent
{
    float maxCarryMass { get; }
}
