/*
 * An observable that carries int values.
 */
using Svelto.Observer;

internal sealed class IntObservable6 : Observable<int>
{
}
