/*
 * An int observer that passes its event channel to the Observer base.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class IntegerObserver2 : Observer<int>
{
    public IntegerObserver2(IntEventChannel aMessageObserver_) : base(aMessageObserver_) { }
}
