/*
 * Observes a TutorialObservable for TutorialMessageData, adding nothing to the base Observer.
 */
using Svelto.IoC;
using Svelto.Observer.IntraNamespace;

internal sealed class TutorialMessageObserver : Observer<TutorialMessageData>
{
    public TutorialMessageObserver(TutorialObservable observable) : base(observable)
    {
    }
}
