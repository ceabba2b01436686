using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class PartyInviteService
{
	private readonly List<PartyGUIView> views = new List<PartyGUIView>();

	private BrawlModel partyModel;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal ClanQueryService PartyDataProvider { private get; set; }

	public void AddView(PartyGUIView view)
	{
		views.Add(view);
		if (partyModel == null)
		{
			partyModel = PartyDataProvider.CreateState();
			partyModel.Subscribe<IPlatoonInviteListener, NamedPosition>(OnInviteReceived, null);
		}
	}

	public void HandleMessage(object message, PartyGUIView view)
	{
		if (message is TextHolder2)
		{
			RequestFactory.Create<crd, string>(((TextHolder2)message).GetValue()).SetAnswer(new ServiceAnswer(delegate
			{
				view.Broadcast(new OptionalText());
			}, delegate(ServiceBehaviour behaviour)
			{
				view.Broadcast(new OptionalText(ErrorText(behaviour)));
			})).Execute();
		}
		else if (message is ToggleFlag)
		{
			IServiceRequest request = ((ToggleFlag)message).Value ? (IServiceRequest)RequestFactory.Create<IPlatoonInfoRequest>() : RequestFactory.Create<ISocialServiceRequest>();
			((IAnswerOnComplete)request).SetAnswer(new ServiceAnswer(delegate(ServiceBehaviour behaviour)
			{
				Utility.Console.LogError(ErrorText(behaviour), false);
			}));
			request.Execute();
			view.Broadcast(new Placeholder());
		}
	}

	private void OnInviteReceived(NamedPosition invite)
	{
		foreach (PartyGUIView view in views)
		{
			view.Broadcast(new PartyRequestOpenedEvent(invite.Name, invite.Position));
		}
	}

	private static string ErrorText(ServiceBehaviour behaviour)
	{
		return StringTableBase<StringTable>.Instance.GetString(((SocialErrorCode)behaviour.errorCode).ToString());
	}
}
