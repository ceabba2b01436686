using Mothership.GUI.Clan;
using Robocraft.GUI;
using Svelto.SignalChain;

internal sealed class ClanButtonController
{
	private ButtonView _view;

	public void SetView(ButtonView view)
	{
		_view = view;
	}

	public void OnClicked()
	{
		new BubbleSignal<IChainRoot>(_view.transform).Dispatch(new GenericComponentMessage(MessageType.ButtonClicked, string.Empty, _view.name));
	}
}
