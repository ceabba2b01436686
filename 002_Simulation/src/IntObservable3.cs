/*
 * Observable of int values that adds nothing to its base.
 */
using Svelto.Observer;

internal sealed class IntObservable3 : Observable<int>
{
}
