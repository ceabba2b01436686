/*
 * Requests a string from the map start service each time the ReadyGate fires and adds each answer
 * to the injected queue. It subscribes when the framework is initialized and unsubscribes when it
 * is destroyed.
 */
using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class StartupNameRequester : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		this.FrameworkEvents.Subscribe(new Action(this.RequestName));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		// A new delegate to the same method on the same instance compares equal, so this call
		// removes the one added at initialization.
		this.FrameworkEvents.Unsubscribe(new Action(this.RequestName));
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this._requestFactory;
		}
		set
		{
			this._requestFactory = value;
		}
	}

	[Inject]
	public SoundEventQueue NameStore
	{
		private get
		{
			return this._nameStore;
		}
		set
		{
			this._nameStore = value;
		}
	}

	[Inject]
	public ReadyGate FrameworkEvents
	{
		private get
		{
			return this._frameworkEvents;
		}
		set
		{
			this._frameworkEvents = value;
		}
	}

	private void RequestName()
	{
		this.RequestFactory.Create<IMapStartRequest>().SetAnswer(new ServiceAnswer<string>(delegate(string _)
		{
			this.NameStore.Enqueue(_);
		})).Execute();
	}

	private IServiceRequestFactory _requestFactory;

	private SoundEventQueue _nameStore;

	private ReadyGate _frameworkEvents;
}
