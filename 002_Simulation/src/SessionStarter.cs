/*
 * Starts a session and runs a per-player countdown. On injection it subscribes to progress-changed
 * events and builds one SpawnPointCommand, which StartSession reuses to send the current username.
 * When a progress event names the local player, a task routine counts frame time up to the given
 * delay. It then raises a tier-changed event for that unit. Framework destruction unsubscribes and
 * stops the routine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Tasks;

internal class SessionStarter : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener
{
	private SpawnPointCommand eventForwarder;

	private Svelto.Tasks.ITaskRoutine countdownRoutine;

	private TutorialEventHub eventBus;

	private TargetHandlerRegistry entityRegistry;

	private TargetingService teamProvider;

	private CommandBuilder container;

	void IInjectionListener.OnDependenciesInjected()
	{
		this.EventBus.AddProgressChangedListener(new System.Action<int, int>(this.OnProgressChanged));
		this.eventForwarder = this.Container.Build<SpawnPointCommand>();
	}

	[Inject]
	internal TutorialEventHub EventBus
	{
		private get
		{
			return this.eventBus;
		}
		set
		{
			this.eventBus = value;
		}
	}

	[Inject]
	internal TargetHandlerRegistry EntityRegistry
	{
		private get
		{
			return this.entityRegistry;
		}
		set
		{
			this.entityRegistry = value;
		}
	}

	[Inject]
	internal TargetingService TeamProvider
	{
		private get
		{
			return this.teamProvider;
		}
		set
		{
			this.teamProvider = value;
		}
	}

	[Inject]
	internal CommandBuilder Container
	{
		private get
		{
			return this.container;
		}
		set
		{
			this.container = value;
		}
	}

	public void OnFrameworkDestroyed()
	{
		this.EventBus.RemoveProgressChangedListener(new System.Action<int, int>(this.OnProgressChanged));
		if (this.countdownRoutine != null)
		{
			this.countdownRoutine.Stop();
		}
	}

	/// <summary>
	/// Relies on injection having run first, since eventForwarder is built there.
	/// </summary>
	public virtual void StartSession()
	{
		string username = Authentication.User.Instance().Username;
		StringNetworkData data = new StringNetworkData(username);
		this.eventForwarder.Inject(data);
		this.eventForwarder.Execute();
	}

	private void OnProgressChanged(int a, int b)
	{
        int unitId = a; int delay = b;
		if (this.TeamProvider.IsMe(Simulation.Hardware.Weapons.TargetType.Player, unitId))
		{
			// Each matching event allocates a new routine and replaces the stored one, so
			// OnFrameworkDestroyed stops only the latest.
			this.countdownRoutine = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumeratorProvider(() => this.CountDown(unitId, delay));
			this.countdownRoutine.Start(null, null);
		}
	}

	/// <summary>
	/// delay counts seconds of frame time. At 60 frames per second a delay of 2 takes about 120
	/// frames, and a delay of 0 or less raises the event on the first step.
	/// </summary>
	private IEnumerator CountDown(int unitId, int delay)
	{
		float elapsed = 0f;
		while (elapsed < (float)delay)
		{
			elapsed += UnityEngine.Time.deltaTime;
			yield return null;
		}
		this.EventBus.RaiseTierChanged(unitId);
	}
}
