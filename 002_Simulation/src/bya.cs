using Svelto.Observer;

internal sealed class bya : Observable<RemoteLocatorData>
{
}
