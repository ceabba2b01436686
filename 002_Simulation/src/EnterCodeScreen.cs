using System;
using Svelto.IoC;
using UnityEngine;

internal sealed class EnterCodeScreen : MonoBehaviour, IInjectionListener
{
	public UIInput codeInput;

	[Inject]
	internal EnterCodeScreenController controller { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		controller.Screen = this;
	}

	public GameObject confirmDialog;

	public UILabel confirmDetailLabel;

	private Action _onConfirmed;

	public void OnSubmitClicked()
	{
		controller.SubmitCode(codeInput.value);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		confirmDialog.SetActive(false);
	}

	public void Hide()
	{
		confirmDialog.SetActive(false);
		base.gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return base.gameObject.activeSelf;
	}

	public void Confirm(Action onConfirmed, string detail)
	{
		_onConfirmed = onConfirmed;
		confirmDetailLabel.text = detail;
		confirmDialog.SetActive(true);
	}

	public void OnConfirmClicked()
	{
		confirmDialog.SetActive(false);
		if (_onConfirmed != null)
		{
			Action onConfirmed = _onConfirmed;
			_onConfirmed = null;
			onConfirmed();
		}
	}
}
