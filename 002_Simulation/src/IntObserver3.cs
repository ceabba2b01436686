using Svelto.Observer;
using Svelto.Observer.IntraNamespace;

internal sealed class IntObserver3 : Observer<int>
{
    public IntObserver3(Observable<int> observable) : base(observable) { }
}
