using Svelto.Observer;

internal sealed class ObserverHost : Observable<int>
{
}
