/*
 * Observer of bool values, attached to the FlagObservable given at construction.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class IntraNamespaceBoolObserver : Observer<bool>
{
    public IntraNamespaceBoolObserver(FlagObservable observable) : base(observable)
    {
    }
}
