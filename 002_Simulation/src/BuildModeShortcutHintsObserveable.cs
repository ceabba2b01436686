/*
 * Observable channel that carries BuildModeHintEvent values to its observers.
 */
using Svelto.Observer;

public sealed class BuildModeShortcutHintsObserveable : Observable<BuildModeHintEvent> {
}
