/*
 * Observer of BuildModeHintEvent values, bound at construction to the hints observable it is
 * given.
 */
using Svelto.Observer.IntraNamespace;

public sealed class BuildModeShortcutHintsObserver : Observer<BuildModeHintEvent> {
	public BuildModeShortcutHintsObserver(BuildModeShortcutHintsObserveable buildModeShortcutHintsObserveable) : base(buildModeShortcutHintsObserveable) {
	}
}
