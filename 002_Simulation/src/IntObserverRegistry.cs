using Svelto.Observer;
using Svelto.Observer.IntraNamespace;

internal sealed class IntObserverRegistry : Observer<int>
{
    public IntObserverRegistry(Observable<int> observable) : base(observable) { }
}
