using Svelto.ECS;

internal sealed class aff : NodeWithID
{
    public AudioView mtg;
    public ActorInput mti;
    public cyi mtf;
    public AudioComponent4 mth;
}
