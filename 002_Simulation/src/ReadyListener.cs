/*
 * Resets its frame timer whenever session data arrives; the handler is added only after injection,
 * once DataSource has been set.
 */
using System;
using Svelto.IoC;

internal sealed class ReadyListener : FrameTimer, IInjectionListener
{
	void IInjectionListener.OnDependenciesInjected()
	{
		DataSource.AddHandler(new Action<SessionDataBundle>(OnDataReceived));
	}

	[Inject]
	internal EventRelay DataSource { private get; set; }

	private void OnDataReceived(SessionDataBundle data)
	{
		ResetTimer();
	}
}
