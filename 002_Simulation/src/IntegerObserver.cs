/*
 * Observer of int values, tied to the supplied intra-namespace context.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class IntegerObserver : Observer<int>
{
    public IntegerObserver(IntraNamespaceContext observeable) : base(observeable){}
}
