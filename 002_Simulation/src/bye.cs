using System.Collections.Generic;
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;

internal sealed class bye
{
	private AddFriendView _view;

	private string _playerName = string.Empty;

	private readonly StringDataContainer _errorText = new StringDataContainer(string.Empty);

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	public void znc(AddFriendView view)
	{
		_view = view;
	}

	public void OnMessage(object message)
	{
		GenericComponentMessage componentMessage = message as GenericComponentMessage;
		if (componentMessage == null)
		{
			return;
		}
		string originator = componentMessage.Originator;
		if (componentMessage.Message == MessageType.TextEntryChanged && originator == ObfuscatedStrings.GetString(1517030448))
		{
			_playerName = componentMessage.Data.UnpackData<string>();
		}
		else if ((componentMessage.Message == MessageType.ButtonClicked && originator == ObfuscatedStrings.GetString(1517030610)) || (componentMessage.Message == MessageType.TextEntrySubmitted && originator == ObfuscatedStrings.GetString(1517030448)))
		{
			SendInvite();
		}
		else if (componentMessage.Message == MessageType.ButtonClicked && (originator == ObfuscatedStrings.GetString(1517030583) || originator == ObfuscatedStrings.GetString(1517030545)))
		{
			_view.gameObject.SetActive(false);
		}
	}

	private void SendInvite()
	{
		IFriendRequest2 request = ((IServiceRequestFactory)RequestFactory).Create<IFriendRequest2>();
		request.Inject(_playerName);
		request.SetAnswer(new ServiceAnswer<IList<Friend>>(delegate(IList<Friend> friends)
		{
			_view.gameObject.SetActive(false);
		}, delegate(ServiceBehaviour behaviour)
		{
			_errorText.PackData(behaviour.serverReason);
			SignalChain chain = new SignalChain(_view.transform);
			chain.DeepBroadcast(new GenericComponentMessage(MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517031413)));
			chain.DeepBroadcast(new GenericComponentMessage(MessageType.SetData, ObfuscatedStrings.GetString(1517031413), string.Empty, _errorText));
		})).Execute();
	}
}
