/*
 * Observable that carries GameEventData and adds nothing to its base.
 */
using Svelto.Observer;

internal sealed class GameEventObservable2 : Observable<GameEventData>
{
    public GameEventObservable2()
    {
    }
}
