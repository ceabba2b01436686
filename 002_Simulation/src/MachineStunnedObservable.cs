/*
 * Observable that carries MachineStunnedData to its observers, adding nothing to the Svelto
 * Observable base.
 */
using Svelto.Observer;

internal sealed class MachineStunnedObservable : Observable<MachineStunnedData>
{
}
