/*
 * Non-generic Observable of ItemDescriptor that adds no members.
 */
using Svelto.Observer;

sealed class ItemDescriptorObservable : Observable<ItemDescriptor>
{
    public ItemDescriptorObservable()
    { }
}
