/*
 * Gives Observable of int a named, sealed type with no added members, so it can be referred to as
 * a distinct type.
 */
using Svelto.Observer;

internal sealed class IntEventObservable : Observable<int>
{
}
