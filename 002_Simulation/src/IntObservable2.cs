/*
 * A concrete, non-generic Observable of int with no members of its own.
 */
using Svelto.Observer;

internal sealed class IntObservable2 : Svelto.Observer.Observable<int>
{
}
