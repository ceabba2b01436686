/*
 * Observable<bool> with no added members, giving boolean notifications a distinct type.
 */
using Svelto.Observer;

sealed class FlagObservable : Observable<bool>
{
}
