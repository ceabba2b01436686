using Svelto.IoC;
using UnityEngine;

internal sealed class PartyAlertBarView : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal PartyAlertPresenter Presenter { private get; set; }

	public UILabel label;

	public GameObject greenBar;

	public GameObject redBar;

	public void OnDependenciesInjected()
	{
		Presenter.SetAlertBar(this);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetStateGreen(string text)
	{
		SetState(text, true);
	}

	public void SetStateRed(string text)
	{
		SetState(text, false);
	}

	private void SetState(string text, bool green)
	{
		gameObject.SetActive(true);
		if (label != null)
		{
			label.text = text;
		}
		if (greenBar != null)
		{
			greenBar.SetActive(green);
		}
		if (redBar != null)
		{
			redBar.SetActive(!green);
		}
	}
}
