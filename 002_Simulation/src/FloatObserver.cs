/*
 * Observer of float values, bound to the given FloatObservable when constructed.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class FloatObserver : Observer<float>
{
    public FloatObserver(FloatObservable observable)
    : base(observable)
    {
    }
}
