internal interface ActorInput
{
    ItemDescriptor itemDescriptor { get; }
}
