internal sealed class ItemDisabledSource : Svelto.Observer.IntraNamespace.Observer<ItemDescriptor>
{
    public ItemDisabledSource(ItemDescriptorObservable observable) : base(observable)
    {
    }
}
