using Mothership;
using Robocraft.GUI;
using SocialServiceLayer;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class YourClanEditingController
{
	private YourClanEditingView _view;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	public void SetEditingView(YourClanEditingView view)
	{
		_view = view;
	}

	public void OnMessage(object message)
	{
		ClanInfo2 changes = null;
		GenericComponentMessage componentMessage = message as GenericComponentMessage;
		SocialMessage socialMessage = message as SocialMessage;
		if (componentMessage != null && componentMessage.Message == MessageType.TextEntrySubmitted)
		{
			changes = new ClanInfo2();
			changes.SetClanName(componentMessage.Data.UnpackData<string>());
		}
		else if (componentMessage != null && componentMessage.Message == MessageType.PopUpListChanged)
		{
			changes = new ClanInfo2();
			changes.SetClanType(componentMessage.Data.UnpackData<ClanType>());
		}
		else if (socialMessage != null && socialMessage.messageDispatched == SocialMessageType.NewClanAvatarSelected)
		{
			changes = new ClanInfo2();
			changes.SetEmblemData(socialMessage.extraData as byte[]);
		}
		if (changes != null && _view != null)
		{
			IClanResponse request = ((IServiceRequestFactory)RequestFactory).Create<IClanResponse>();
			request.Inject(changes);
			request.SetAnswer(new ServiceAnswer(delegate
			{
			}, ErrorReporter2.ShowError)).Execute();
		}
	}
}
