using Robocraft.GUI;
using Svelto.SignalChain;

internal sealed class GenericButtonComponent : ScreenComponentBase
{
	private GenericButtonComponentView _view;

	private bool _listening;

	public override IComponentView GetView()
	{
		return _view;
	}

	public override void SetView(IComponentView view)
	{
		_view = view as GenericButtonComponentView;
	}

	public override void ApplyModifications()
	{
		base.ApplyModifications();
		if (!_listening && _view.button != null)
		{
			EventDelegate.Add(_view.button.onClick, OnClicked);
			_listening = true;
		}
	}

	public override void HandleMessage(GenericComponentMessage message)
	{
		if (_view.button != null)
		{
			if (message.Message == MessageType.Disable)
				_view.button.isEnabled = false;
			else if (message.Message == MessageType.Enable)
				_view.button.isEnabled = true;
		}
		base.HandleMessage(message);
	}

	private void OnClicked()
	{
		new BubbleSignal<IChainRoot>(_view.transform).Dispatch(new GenericComponentMessage(MessageType.ButtonClicked, string.Empty, GetName()));
	}
}
