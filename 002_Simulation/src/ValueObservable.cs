using Svelto.Observer;

internal sealed class ValueObservable : Observable<float>
{
}
