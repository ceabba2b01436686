/*
 * Observable channel for MachineStunnedData that adds nothing to the base Observable.
 */
using Svelto.Observer;

internal sealed class StunnedMachineObservable : Observable<MachineStunnedData>
{
}
