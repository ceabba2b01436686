/*
 * Declares two observables: one carrying player-blink network data, one with no payload.
 */
using Simulation;
using Svelto.Observer;

internal sealed class PlayerBlinkedObservable : Observable<NetworkPlayerBlinkedData> {}

internal sealed class GenericObservable : Observable {}
