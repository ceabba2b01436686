/// <summary>
/// Sends the current selection of item ids to a service once changes settle. Each change
/// notification from ItemIds arms a pending flag and resets the timer, so Tick sends only after 3
/// seconds pass with no further change. Switching to one of the listed screens sends any pending
/// update at once. sendPendingUpdate wraps the selected ids in an IdListHolder, creates a data
/// request through the injected factory, attaches handlers that only log on success or failure, and
/// executes the request. Clearing the flag after each send stops a single change from producing two
/// requests.
/// </summary>
internal sealed class DeferredDataLoader : IInjectionListener, Svelto.Ticker.ITickable
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.ItemIds.AddChangedListener(()=>{
			this.isWaitingForTick = true;
			this.timer = 0f;
		});

		this.ScreenSource.AddScreenChangedListener(this.onScreenChanged);
	}

	[Svelto.IoC.Inject]
	public OrderedSelection ItemIds { private get; set; }

	[Svelto.IoC.Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory ServiceRequests { private get; set; }

	[Svelto.IoC.Inject]
	public GameSessionState ScreenSource { private get; set; }

	public void Tick(float a)
	{
		if (this.isWaitingForTick)
		{
			this.timer += a;

			float idleTime = this.timer;
			// Example: with ticks of 0.5 s after a change, the sixth tick brings the timer to 3.0
			// and sends. A further change after the third tick resets the timer to 0 and restarts
			// the count.
			if (idleTime >= 3f)
			{
				this.sendPendingUpdate();
				this.isWaitingForTick = false;
			}
		}
	}

	private void onScreenChanged()
	{
		GuiScreens currentScreen = this.ScreenSource.GetCurrentScreen();
		// These screens trigger an immediate send; on any other screen a pending update waits for
		// the timer.
		if (currentScreen == GuiScreens.Garage || currentScreen == GuiScreens.RobotShop ||
			currentScreen == GuiScreens.PauseMenu || currentScreen == GuiScreens.EnterPlanetDialogue ||
			currentScreen == GuiScreens.CubeDepot || currentScreen == GuiScreens.ForgeScreen ||
			currentScreen == GuiScreens.RecyclerScreen)
		{
			if (this.isWaitingForTick)
			{
				this.sendPendingUpdate();
				this.isWaitingForTick = false;
			}
		}
	}

	private void sendPendingUpdate()
	{
		Svelto.DataStructures.FasterList<int> selectedIds = this.ItemIds.GetSelectedIds();
		
		IDataRequest request = this.ServiceRequests.Create<IDataRequest,IdListHolder>(new IdListHolder(selectedIds));
		request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<IdListHolder>(result => {
			Utility.Console.Log (ObfuscatedStrings.GetString(1517145835));
		}, error => {
			Utility.Console.Log (ObfuscatedStrings.GetString(1517145810));
		}));
		request.Execute();
	}

	private float timer;

	private bool isWaitingForTick;
}
