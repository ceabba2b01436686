/*
 * Passes the botDependencies of each session data bundle from EventBus to the base class's
 * OnDataReplaced. It subscribes after injection and unsubscribes at framework destruction.
 */
using Svelto.Context;
using Svelto.IoC;

sealed class ConnectionEventHandler2 : PlayerTeamService, IWaitForFrameworkDestruction
{
	public ConnectionEventHandler2()
	{
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		EventBus.RemoveHandler(OnSessionDataReceived);
	}

	[Inject]
	internal EventRelay EventBus { private get; set; }

	public override void OnDependenciesInjected()
	{
		EventBus.AddHandler(OnSessionDataReceived);
	}

	void OnSessionDataReceived(SessionDataBundle sessionData)
	{
		OnDataReplaced(sessionData.botDependencies);
	}
}
