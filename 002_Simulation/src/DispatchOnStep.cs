/*
 * Starting a session fires the injected observable's Dispatch with no payload.
 */
using Mothership;
using Svelto.IoC;

internal sealed class DispatchOnStep : SessionStarter
{
	[Inject]
	public GenericObservable EventDispatcher { private get; set; }
	public override void StartSession()
	{
		this.EventDispatcher.Dispatch();
	}
}
