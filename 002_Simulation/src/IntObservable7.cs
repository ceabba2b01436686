/*
 * Observable of int with no members beyond those of Observable<int>.
 */
using Svelto.Observer;

internal sealed class IntObservable7 : Observable<int>
{
}
