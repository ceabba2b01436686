/// <summary>
/// An observable with no payload that adds nothing to its base class.
/// </summary>
internal sealed class SignalObservable : Svelto.Observer.Observable
{
    public SignalObservable()
    {
    }
}
