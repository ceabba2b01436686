/// <summary>
/// An entity node that pairs an actor input with a damage curve.
/// </summary>
internal sealed class PlayerNode6 : Svelto.ECS.NodeWithID
{
    public PlayerNode6()
    {
    }

    public ActorInput actorInput;

    public DamageCurve damageCurve;
}
