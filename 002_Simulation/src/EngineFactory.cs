using System.Collections.Generic;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;

internal sealed class EngineFactory : IInjectionListener, IWaitForFrameworkDestruction
{
	readonly List<IEngine> _engines = new List<IEngine>();

	[Inject] internal IContainer Container { private get; set; }
	[Inject] internal IEnginesRoot EnginesRoot { private get; set; }
	[Inject] internal ITicker Ticker { private get; set; }
	[Inject] internal IContextNotifer ContextNotifier { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		Add(new AIPowerConsumptionEngine());
		Add(new AeroflakStatsEngine());
		Add(new AudioParameterEngine());
		Add(new BuffStackEngine());
		Add(new CloakModuleEngine());
		Add(new CloakTimingEngine());
		Add(new CollisionDetectionEngine());
		Add(new CrosshairAccuracyEngine());
		Add(new CubeMovementEngine());
		Add(new DataChangeNotifyEngine());
		Add(new DiminishingReturnsEngine());
		Add(new ExpandingEffectEngine());
		Add(new FabricSoundEngine());
		Add(new FadeEffectEngine());
		Add(new FlightInputEngine());
		Add(new HealedCubesBonusRequestHandleEngine());
		Add(new HitEffectsEngine(new ShotFiredObserver(Container.Build<ProjectileDispatcher>())));
		Add(new ItemVisualsEngine(new ShotFiredObserver(Container.Build<ProjectileDispatcher>())));
		Add(new MachineStunEngine());
		Add(new NanoBeamTargetingEngine());
		Add(new NodeDeactivationEngine());
		Add(new OverclockerDamageEngine());
		Add(new ParentSwitchEngine());
		Add(new ParticleBurstEngine());
		Add(new ProjectileTargetingEngine());
		Add(new ProjectileTrailEngine());
		Add(new RotorEngine());
		Add(new ShellParticlesEngine());
		Add(new ShieldLifetimeEngine());
		Add(new ShieldPlacementEngine());
		Add(new SpinLoopAudioEngine());
		Add(new StraightenTorqueEngine());
		Add(new TargetSensorEngine());
		Add(new TargetingEngine());
		Add(new TeleportCameraEngine());
		Add(new TeleportEngine());
		Add(new TeleportScreenEffectEngine());
		Add(new TrailFadeEngine());
		Add(new VehiclePhysicsEngine());
		Add(new VortexEffectEngine());
		Add(new WeaponDamageApplyEngine());
		Add(new WeaponEffectsEngine(new ShotFiredObserver(Container.Build<ProjectileDispatcher>())));
		Add(new WeaponSpinStatsEngine());
		Add(new WeaponTargetingEngine());
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		for (int i = 0; i < _engines.Count; i++)
		{
			if (_engines[i] is ITickableBase)
				Ticker.Remove(_engines[i] as ITickableBase);
		}

		_engines.Clear();
	}

	void Add(IEngine engine)
	{
		Container.Inject(engine);
		EnginesRoot.AddEngine(engine);
		_engines.Add(engine);

		if (engine is ITickableBase)
			Ticker.Add(engine as ITickableBase);

		if (engine is IWaitForFrameworkInitialization)
			ContextNotifier.AddFrameworkInitializationListener(engine as IWaitForFrameworkInitialization);

		if (engine is IWaitForFrameworkDestruction)
			ContextNotifier.AddFrameworkDestructionListener(engine as IWaitForFrameworkDestruction);
	}
}
