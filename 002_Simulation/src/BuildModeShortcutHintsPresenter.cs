/*
 * Relays hint events from the observer to a registered view: ShowHints shows it and HideHints
 * hides it. The handler is added once dependencies are injected and removed when the framework is
 * destroyed. RegisterView must have supplied a view before any event arrives.
 */
using Svelto.Context;
using Svelto.Observer;

public sealed class BuildModeShortcutHintsPresenter : IWaitForFrameworkDestruction, IInjectionListener {
	BuildModeShortcutHintsView buildModeShortcutHintsView;
	BuildModeShortcutHintsObserver buildModeShortcutHintsObserver;

	public BuildModeShortcutHintsPresenter(BuildModeShortcutHintsObserver buildModeShortcutHintsObserver) {
		this.buildModeShortcutHintsObserver = buildModeShortcutHintsObserver;
	}

	void IInjectionListener.OnDependenciesInjected() {
		buildModeShortcutHintsObserver.AddAction(OnHintEvent);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
		buildModeShortcutHintsObserver.RemoveAction(OnHintEvent);
	}

	public void RegisterView(BuildModeShortcutHintsView view) {
		buildModeShortcutHintsView = view;
	}

	void OnHintEvent(ref BuildModeHintEvent hintEvent) {
		if (hintEvent == BuildModeHintEvent.ShowHints) {
			buildModeShortcutHintsView.Show();
		}
		if (hintEvent == BuildModeHintEvent.HideHints) {
			buildModeShortcutHintsView.Hide();
		}
	}
}
