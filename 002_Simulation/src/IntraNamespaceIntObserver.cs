/// <summary>
/// Integer observer that simply hands its IntObservable2 to the base Observer&lt;int&gt;.
/// </summary>
internal sealed class IntraNamespaceIntObserver : Svelto.Observer.IntraNamespace.Observer<int>
{
    public IntraNamespaceIntObserver(IntObservable2 observable) : base(observable)
    {
    }
}
