using Svelto.Observer;

internal sealed class FloatObservable : Observable<float>
{
}
