/*
 * Builds, pools and launches projectile objects for each weapon type. Each Spawn overload picks
 * the local or remote prefab for the firing weapon, takes an instance from the matching pool keyed
 * by prefab name, activates it, and hands it position, direction and weapon data. Pools receive
 * factory delegates built in the constructor. Those factories read the prefab from the shared
 * _prefab field, so _prefab must be set before any pool call. PreallocatePools fills the pools
 * ahead of time through the same factories.
 */
using System;
using Svelto.ECS;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;
using Simulation.Hardware.Weapons;
using Simulation.Hardware.Weapons.AeroFlak;
using Simulation.Hardware.Weapons.IonDistorter;
using Simulation.Hardware.Weapons.Laser;
using Simulation.Hardware.Weapons.Nano;
using Simulation.Hardware.Weapons.Plasma;
using Simulation.Hardware.Weapons.RocketLauncher;

internal sealed class ProjectileSpawner
{
	/// <summary>
	/// Property injection fills all eight dependencies after construction. The factory delegates
	/// must therefore not run before injection is done.
	/// </summary>
	[Inject]
	public IGameObjectFactory GameObjectFactory
	{
		get
		{
			return _gameObjectFactory;
		}
		set
		{
			_gameObjectFactory = value;
		}
	}

	[Inject]
	public LaserProjectilePool LaserPool
	{
		get
		{
			return _laserPool;
		}
		set
		{
			_laserPool = value;
		}
	}

	[Inject]
	public NanoProjectilePool NanoPool
	{
		get
		{
			return _nanoPool;
		}
		set
		{
			_nanoPool = value;
		}
	}

	[Inject]
	public PlasmaProjectilePool PlasmaPool
	{
		get
		{
			return _plasmaPool;
		}
		set
		{
			_plasmaPool = value;
		}
	}

	[Inject]
	public AeroflakProjectilePool AeroflakPool
	{
		get
		{
			return _aeroflakPool;
		}
		set
		{
			_aeroflakPool = value;
		}
	}

	[Inject]
	public RocketProjectilePool RocketPool
	{
		get
		{
			return _rocketPool;
		}
		set
		{
			_rocketPool = value;
		}
	}

	[Inject]
	public IEntityFactory EntityFactory
	{
		get
		{
			return _entityFactory;
		}
		set
		{
			_entityFactory = value;
		}
	}

	[Inject]
	public IonProjectilePool IonPool
	{
		get
		{
			return _ionPool;
		}
		set
		{
			_ionPool = value;
		}
	}

	/// <summary>
	/// Each delegate is created once and stored, so every pool call passes the same instance.
	/// Because they capture this, they read the factories, pools and _prefab at call time, not at
	/// construction.
	/// </summary>
	public ProjectileSpawner()
	{
		_laserFactory = BuildLaserProjectile;
		_nanoFactory = BuildNanoProjectile;
		_railFactory = BuildRailProjectile;
		// Plasma projectiles are built with the same steps as the Build methods, but they are
		// registered with a WeaponEntityDescriptor and bound to PlasmaPool.
		_plasmaFactory = delegate
		{
			GameObject gameObject = GameObjectFactory.Build(_prefab);
			EntityFactory.BuildEntity(gameObject.GetInstanceID(), new WeaponEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
			gameObject.name = _prefab.name;
			PlasmaProjectileMonoBehaviour plasmaProjectileMonoBehaviour = gameObject.GetComponent<PlasmaProjectileMonoBehaviour>();
			gameObject.SetActive(false);
			PlasmaProjectileAutoRecycleBehaviour plasmaProjectileAutoRecycleBehaviour = gameObject.AddComponent<PlasmaProjectileAutoRecycleBehaviour>();
			plasmaProjectileAutoRecycleBehaviour.SetPool(PlasmaPool, _prefab.name);
			plasmaProjectileAutoRecycleBehaviour.SetScript(plasmaProjectileMonoBehaviour);
			return plasmaProjectileMonoBehaviour;
		};
		// Aeroflak projectiles are registered with a ShipEntityDescriptor and bound to
		// AeroflakPool.
		_aeroflakFactory = delegate
		{
			GameObject gameObject = GameObjectFactory.Build(_prefab);
			EntityFactory.BuildEntity(gameObject.GetInstanceID(), new ShipEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
			gameObject.name = _prefab.name;
			AeroflakProjectileMonoBehaviour aeroflakProjectileMonoBehaviour = gameObject.GetComponent<AeroflakProjectileMonoBehaviour>();
			gameObject.SetActive(false);
			AeroflakProjectileAutoRecycleBehaviour aeroflakProjectileAutoRecycleBehaviour = gameObject.AddComponent<AeroflakProjectileAutoRecycleBehaviour>();
			aeroflakProjectileAutoRecycleBehaviour.SetPool(AeroflakPool, _prefab.name);
			aeroflakProjectileAutoRecycleBehaviour.SetScript(aeroflakProjectileMonoBehaviour);
			return aeroflakProjectileMonoBehaviour;
		};
		_rocketFactory = BuildRocketProjectile;
		_ionFactory = BuildIonProjectile;
		_chaingunFactory = BuildChaingunProjectile;
	}

	/// <summary>
	/// Laser, rail and chaingun shots all come from LaserPool. The ammo's item category chooses
	/// which factory is handed to the pool. The pool is keyed by prefab name, so each prefab keeps
	/// its own stock.
	/// </summary>
	public void Spawn(EmptyOperationRequest node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction)
	{
		// The ownership flag picks the local or remote prefab. This must come before the pool
		// call, because the factory reads _prefab.
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		Func<LaserProjectileMonoBehaviour> func = _laserFactory;
		// Any category other than RailGun or Chaingun, including LaserCannon, keeps the laser
		// factory.
		if (node.ammo.GetItemCategory() == ItemCategory.RailGun)
		{
			func = _railFactory;
		}
		else if (node.ammo.GetItemCategory() == ItemCategory.Chaingun)
		{
			func = _chaingunFactory;
		}
		LaserProjectileMonoBehaviour laserProjectileMonoBehaviour = LaserPool.Use(_prefab.name, func);
		// The factories leave new instances inactive, so the object is switched on before its
		// parameters are set.
		laserProjectileMonoBehaviour.gameObject.SetActive(true);
		laserProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
	}

	public void Spawn(ConfigHolder node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction)
	{
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		// Plasma shots also get node-specific parameters after the generic ones.
		PlasmaProjectileMonoBehaviour plasmaProjectileMonoBehaviour = PlasmaPool.Use(_prefab.name, _plasmaFactory);
		plasmaProjectileMonoBehaviour.gameObject.SetActive(true);
		plasmaProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
		plasmaProjectileMonoBehaviour.SetProjectileParamaters(node);
	}

	public void Spawn(PlayerNode3 node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction)
	{
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		AeroflakProjectileMonoBehaviour aeroflakProjectileMonoBehaviour = AeroflakPool.Use(_prefab.name, _aeroflakFactory);
		aeroflakProjectileMonoBehaviour.gameObject.SetActive(true);
		aeroflakProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
		aeroflakProjectileMonoBehaviour.SetProjectileParamaters(node);
	}

	/// <summary>
	/// Rockets are the only overload that takes the node and event data by reference. The event
	/// data is passed on to the projectile together with the node.
	/// </summary>
	public void Spawn(ref TurretNode node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction, ref GameEventData eventData)
	{
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		RocketLauncherProjectileMonoBehaviour rocketLauncherProjectileMonoBehaviour = RocketPool.Use(_prefab.name, _rocketFactory);
		rocketLauncherProjectileMonoBehaviour.gameObject.SetActive(true);
		rocketLauncherProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
		rocketLauncherProjectileMonoBehaviour.SetProjectileParamaters(node, eventData);
	}

	public void Spawn(ShieldNode node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction)
	{
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		NanoProjectileMonoBehaviour nanoProjectileMonoBehaviour = NanoPool.Use(_prefab.name, _nanoFactory);
		nanoProjectileMonoBehaviour.gameObject.SetActive(true);
		nanoProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
		// Nano projectiles receive only the visibility factor as their specific parameter.
		nanoProjectileMonoBehaviour.SetProjectileParameters(node.visibility.GetFactor());
	}

	public void Spawn(DroneNode node, ref UnityEngine.Vector3 position, ref UnityEngine.Vector3 direction)
	{
		_prefab = ((node.cooldown.weaponOwnedByMe) ? node.vehicle.GetLocalPrefab() : node.vehicle.GetRemotePrefab());
		IonDistorterProjectileMonoBehaviour ionDistorterProjectileMonoBehaviour = IonPool.Use(_prefab.name, _ionFactory);
		ionDistorterProjectileMonoBehaviour.gameObject.SetActive(true);
		ionDistorterProjectileMonoBehaviour.SetGenericProjectileParamaters(node, position, direction);
		ionDistorterProjectileMonoBehaviour.SetProjectileParameters(node);
	}

	/// <summary>
	/// Sets _prefab first so the factories build from this prefab. It then asks the pool for the
	/// category to create instances under the prefab name. Most categories get two, rocket
	/// launchers and seekers get ten, and TeslaRam gets none. Any category not listed throws an
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void PreallocatePools(UnityEngine.GameObject prefab, ItemCategory category)
	{
		_prefab = prefab;
		switch (category)
		{
		default:
			// The exception carries the category value that matched no case below.
			throw new ArgumentOutOfRangeException(ObfuscatedStrings.GetString(1517142783), category, null);
		case ItemCategory.LaserCannon:
			LaserPool.Preallocate(_prefab.name, 2, _laserFactory);
			break;
		case ItemCategory.RailGun:
			LaserPool.Preallocate(_prefab.name, 2, _railFactory);
			break;
		case ItemCategory.PlasmaCannon:
			PlasmaPool.Preallocate(_prefab.name, 2, _plasmaFactory);
			break;
		case ItemCategory.NanoBeam:
			NanoPool.Preallocate(_prefab.name, 2, _nanoFactory);
			break;
		// TeslaRam is accepted but allocates nothing.
		case ItemCategory.TeslaRam:
			break;
		case ItemCategory.Aeroflak:
			AeroflakPool.Preallocate(_prefab.name, 2, _aeroflakFactory);
			break;
		// Rocket launchers and seekers share RocketPool and the rocket factory.
		case ItemCategory.RocketLauncher:
		case ItemCategory.Seeker:
			RocketPool.Preallocate(_prefab.name, 10, _rocketFactory);
			break;
		case ItemCategory.Ion:
			IonPool.Preallocate(_prefab.name, 2, _ionFactory);
			break;
		case ItemCategory.Chaingun:
			LaserPool.Preallocate(_prefab.name, 2, _chaingunFactory);
			break;
		}
	}

	/// <summary>
	/// Every Build method follows the same steps. It builds the GameObject from _prefab and
	/// registers an entity whose ID is the object's instance ID and whose descriptor gets all its
	/// MonoBehaviours. It renames the object to the prefab name that keys the pool, deactivates it,
	/// and attaches an auto-recycle component pointed at the pool and prefab name.
	/// </summary>
	private LaserProjectileMonoBehaviour BuildRailProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		// GetComponents runs before the recycle component is added, so that component is not part
		// of the entity's descriptor.
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new RailProjectileEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		LaserProjectileMonoBehaviour laserProjectileMonoBehaviour = gameObject.GetComponent<LaserProjectileMonoBehaviour>();
		// Deactivating before returning keeps new pooled instances hidden until a Spawn call
		// switches them on.
		gameObject.SetActive(false);
		LaserProjectileAutoRecycleBehaviour laserProjectileAutoRecycleBehaviour = gameObject.AddComponent<LaserProjectileAutoRecycleBehaviour>();
		// The recycle component receives the same pool and prefab name that Spawn and
		// PreallocatePools use.
		laserProjectileAutoRecycleBehaviour.SetPool(LaserPool, _prefab.name);
		laserProjectileAutoRecycleBehaviour.SetScript(laserProjectileMonoBehaviour);
		return laserProjectileMonoBehaviour;
	}

	/// <summary>
	/// Nano instances are registered with NanoProjectileEntityDescriptor and bound to NanoPool.
	/// </summary>
	private NanoProjectileMonoBehaviour BuildNanoProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new NanoProjectileEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		NanoProjectileMonoBehaviour nanoProjectileMonoBehaviour = gameObject.GetComponent<NanoProjectileMonoBehaviour>();
		gameObject.SetActive(false);
		NanoProjectileAutoRecycleBehaviour nanoProjectileAutoRecycleBehaviour = gameObject.AddComponent<NanoProjectileAutoRecycleBehaviour>();
		nanoProjectileAutoRecycleBehaviour.SetPool(NanoPool, _prefab.name);
		nanoProjectileAutoRecycleBehaviour.SetScript(nanoProjectileMonoBehaviour);
		return nanoProjectileMonoBehaviour;
	}

	private LaserProjectileMonoBehaviour BuildLaserProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		// Plain laser shots are registered with GameEntityDescriptor4. Rail and chaingun shots use
		// their own descriptors but the same LaserPool.
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new GameEntityDescriptor4(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		LaserProjectileMonoBehaviour laserProjectileMonoBehaviour = gameObject.GetComponent<LaserProjectileMonoBehaviour>();
		gameObject.SetActive(false);
		LaserProjectileAutoRecycleBehaviour laserProjectileAutoRecycleBehaviour = gameObject.AddComponent<LaserProjectileAutoRecycleBehaviour>();
		laserProjectileAutoRecycleBehaviour.SetPool(LaserPool, _prefab.name);
		laserProjectileAutoRecycleBehaviour.SetScript(laserProjectileMonoBehaviour);
		return laserProjectileMonoBehaviour;
	}

	/// <summary>
	/// Rocket instances are bound to RocketPool, which PreallocatePools fills ten at a time.
	/// </summary>
	private RocketLauncherProjectileMonoBehaviour BuildRocketProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new RocketProjectileEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		RocketLauncherProjectileMonoBehaviour rocketLauncherProjectileMonoBehaviour = gameObject.GetComponent<RocketLauncherProjectileMonoBehaviour>();
		gameObject.SetActive(false);
		RocketLauncherProjectileAutoRecycleBehaviour rocketLauncherProjectileAutoRecycleBehaviour = gameObject.AddComponent<RocketLauncherProjectileAutoRecycleBehaviour>();
		rocketLauncherProjectileAutoRecycleBehaviour.SetPool(RocketPool, _prefab.name);
		rocketLauncherProjectileAutoRecycleBehaviour.SetScript(rocketLauncherProjectileMonoBehaviour);
		return rocketLauncherProjectileMonoBehaviour;
	}

	/// <summary>
	/// Ion instances are registered with IonProjectileEntityDescriptor and bound to IonPool.
	/// </summary>
	private IonDistorterProjectileMonoBehaviour BuildIonProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new IonProjectileEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		IonDistorterProjectileMonoBehaviour ionDistorterProjectileMonoBehaviour = gameObject.GetComponent<IonDistorterProjectileMonoBehaviour>();
		gameObject.SetActive(false);
		IonDistorterProjectileAutoRecycleBehaviour ionDistorterProjectileAutoRecycleBehaviour = gameObject.AddComponent<IonDistorterProjectileAutoRecycleBehaviour>();
		ionDistorterProjectileAutoRecycleBehaviour.SetPool(IonPool, _prefab.name);
		ionDistorterProjectileAutoRecycleBehaviour.SetScript(ionDistorterProjectileMonoBehaviour);
		return ionDistorterProjectileMonoBehaviour;
	}

	/// <summary>
	/// Chaingun shots reuse the laser projectile component and pool, with a
	/// ChaingunProjectileEntityDescriptor.
	/// </summary>
	private LaserProjectileMonoBehaviour BuildChaingunProjectile()
	{
		GameObject gameObject = GameObjectFactory.Build(_prefab);
		EntityFactory.BuildEntity(gameObject.GetInstanceID(), new ChaingunProjectileEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
		gameObject.name = _prefab.name;
		LaserProjectileMonoBehaviour laserProjectileMonoBehaviour = gameObject.GetComponent<LaserProjectileMonoBehaviour>();
		gameObject.SetActive(false);
		LaserProjectileAutoRecycleBehaviour laserProjectileAutoRecycleBehaviour = gameObject.AddComponent<LaserProjectileAutoRecycleBehaviour>();
		laserProjectileAutoRecycleBehaviour.SetPool(LaserPool, _prefab.name);
		laserProjectileAutoRecycleBehaviour.SetScript(laserProjectileMonoBehaviour);
		return laserProjectileMonoBehaviour;
	}

	/// <summary>
	/// There is one factory per projectile kind. The three laser-type factories share a return
	/// type, so any of them can be handed to LaserPool.
	/// </summary>
	private readonly Func<NanoProjectileMonoBehaviour> _nanoFactory;

	private readonly Func<LaserProjectileMonoBehaviour> _railFactory;

	private readonly Func<LaserProjectileMonoBehaviour> _laserFactory;

	private readonly Func<LaserProjectileMonoBehaviour> _chaingunFactory;

	private readonly Func<PlasmaProjectileMonoBehaviour> _plasmaFactory;

	private readonly Func<AeroflakProjectileMonoBehaviour> _aeroflakFactory;

	private readonly Func<RocketLauncherProjectileMonoBehaviour> _rocketFactory;

	private readonly Func<IonDistorterProjectileMonoBehaviour> _ionFactory;

	/// <summary>
	/// Prefab for the current Spawn or PreallocatePools call, shared with every factory. Each
	/// public method overwrites it before touching a pool.
	/// </summary>
	private GameObject _prefab;

	private IGameObjectFactory _gameObjectFactory;

	private LaserProjectilePool _laserPool;

	private NanoProjectilePool _nanoPool;

	private PlasmaProjectilePool _plasmaPool;

	private AeroflakProjectilePool _aeroflakPool;

	private RocketProjectilePool _rocketPool;

	private IEntityFactory _entityFactory;

	private IonProjectilePool _ionPool;
}
