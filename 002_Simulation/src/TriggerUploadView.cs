using System;
using Svelto.IoC;
using UnityEngine;

internal sealed class TriggerUploadView : MonoBehaviour, IInjectionListener
{
	public UILabel errorLabel;

	public event Action OnTriggerUploadRequestedEvent = delegate
	{
	};

	[Inject]
	internal RobotUploadPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.BindUploadView(this);
	}

	public void OnClick()
	{
		errorLabel.gameObject.SetActive(false);
		OnTriggerUploadRequestedEvent();
	}

	public void ShowUploadError(string errorMessage)
	{
		errorLabel.text = errorMessage;
		errorLabel.gameObject.SetActive(true);
	}
}
