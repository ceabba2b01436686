/*
 * Command that loads a clan by name and, on success, moves the clan screen to the your-clan tab
 * and starts the join flow. Inject must supply the UploadText before Execute, because its Title is
 * the request argument. Execute shows a loading screen, and both answer callbacks hide it under
 * the same key.
 */
using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ClanPageLoader : ICommand, IInjectableCommand<UploadText>
{
	public ICommand Inject(UploadText service)
	{
		uploadText = service;
		return this;
	}
	
	[Inject]
	internal ClanScreenPresenter TabView
	{
		private get
		{
			return tabView;
		}
		set
		{
			tabView = value;
		}
	}
	
	[Inject]
	internal LoadingIndicator LoadingIndicator
	{
		private get
		{
			return loadingIndicator;
		}
		set
		{
			loadingIndicator = value;
		}
	}
	
	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}
	
	[Inject]
	internal ServiceContainer ServiceRequests
	{
		private get
		{
			return serviceRequests;
		}
		set
		{
			serviceRequests = value;
		}
	}
	
	[Inject]
	internal CommandBuilder SceneBuilder
	{
		private get
		{
			return sceneBuilder;
		}
		set
		{
			sceneBuilder = value;
		}
	}
	
	public void Execute()
	{
		LoadingIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
		IClanInfoRequest2 createClanServiceRequest = ((IServiceRequestFactory)ServiceRequests).Create<IClanInfoRequest2>();
		createClanServiceRequest.Inject(uploadText.Title);
		createClanServiceRequest.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(this.OnClanLoaded, this.OnClanLoadFailed));
		createClanServiceRequest.Execute();
	}
	
	public void OnClanLoaded(ClanMemberSnapshot answer)
	{
		// Messages go out in this order: back from a single top tab, select the tab held in
		// tabTypeData, configure clan data, mark invitations dealt with, then a refresh-data
		// signal and a clan-created signal.
		TabView.SendClanMessage(new Mothership.SocialMessage(Mothership.SocialMessageType.SingleTabOnTopBackClicked, string.Empty, string.Empty));
		TabView.SendClanMessage(new Mothership.SocialMessage(Mothership.SocialMessageType.ChangeTabTypeAndSelect, string.Empty, this.tabTypeData));
		TabView.SendClanMessage(new Mothership.SocialMessage(Mothership.SocialMessageType.ConfigureYourClanData, string.Empty, null));
		TabView.SendClanMessage(new Mothership.SocialMessage(Mothership.SocialMessageType.AllInvitationsDealtWith, string.Empty, null));
		TabView.DispatchSignal<Robocraft.GUI.GenericComponentMessage>(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.RefreshData, string.Empty, ObfuscatedStrings.GetString(1517030643)));
		TabView.DispatchSignal<ClanCreatedMessage>(new ClanCreatedMessage(null));
		// The loading screen is hidden before the join flow is built and run with the loaded
		// clan's name.
		LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		SceneBuilder.Build<ClanJoinFlow>().Inject(answer.clanInfo.ClanName).Execute();
	}
	
	public void OnClanLoadFailed(ServiceBehaviour behaviour)
	{
		LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		// The dialog's main action shows the loading screen again before retrying through
		// MainBehaviour, so the retry's answer can hide it. The alternative action is passed
		// through unchanged.
		ErrorReporter2.ShowError(new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, behaviour.mainText, behaviour.alternativeText, delegate
		{
			LoadingIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
			behaviour.MainBehaviour();
		}, behaviour.Alternative), null, true);
	}

	private UploadText uploadText;

	/// <summary>
	/// Fixed tab selection sent on success: index 0 with the YourClan section.
	/// </summary>
	private Mothership.ChangeTabTypeData tabTypeData = new Mothership.ChangeTabTypeData(0, Mothership.ClanSectionType.YourClan);

	private ClanScreenPresenter tabView;

	private LoadingIndicator loadingIndicator;

	private IServiceRequestFactory requestFactory;

	private ServiceContainer serviceRequests;

	private CommandBuilder sceneBuilder;
}
