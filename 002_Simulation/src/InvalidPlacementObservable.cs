/*
 * Svelto observable type that carries InvalidPlacementType values to its observers.
 */
using Svelto.Observer;

public sealed class InvalidPlacementObservable : Observable<InvalidPlacementType>
{
}
