/// <summary>
/// Observer of ItemCategory values, bound to the given ItemCategoryObservable through the base
/// constructor.
/// </summary>
internal sealed class ItemCategoryObserver : Svelto.Observer.IntraNamespace.Observer<ItemCategory>
{
    public ItemCategoryObserver(
        ItemCategoryObservable observable
    ) : base(observable)
    {
    }
}
