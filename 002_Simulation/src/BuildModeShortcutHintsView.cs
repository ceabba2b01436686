using Svelto.IoC;
using UnityEngine;

public sealed class BuildModeShortcutHintsView : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal BuildModeShortcutHintsPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.RegisterView(this);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
