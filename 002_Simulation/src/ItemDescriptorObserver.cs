/// <summary>
/// Observes ItemDescriptor values from an ItemDescriptorObservable through the base observer.
/// </summary>
internal sealed class ItemDescriptorObserver : Svelto.Observer.IntraNamespace.Observer<ItemDescriptor>
{
    public ItemDescriptorObserver(ItemDescriptorObservable observable) : base(observable)
    {
    }
}
