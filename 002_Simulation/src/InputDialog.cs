using UnityEngine;

internal sealed class InputDialog : MonoBehaviour
{
	public UIInput Input;

	public UILabel Message;

	public UIToggle Toggle;

	public UIButton AcceptButton;

	public UIButton CancelButton;

	private CallbackHolder _callbacks = new CallbackHolder();

	private void Start()
	{
		if (AcceptButton != null)
			EventDelegate.Add(AcceptButton.onClick, OnAccept);
		if (CancelButton != null)
			EventDelegate.Add(CancelButton.onClick, OnCancel);
	}

	public void Open(CallbackHolder callbacks)
	{
		_callbacks = callbacks;
		base.gameObject.SetActive(true);
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
	}

	public void OnAccept()
	{
		_callbacks.Accept(Input != null ? Input.value : string.Empty);
	}

	public void OnCancel()
	{
		_callbacks.Cancel();
	}
}
