/*
 * Tracks the local player's weapon heat on one ItemTimer and regenerates it each tick. A power
 * curve loaded once through the request factory gives the regen rate and, with the cannon type
 * reported by CubeStatistics, the maximum heat. Heat drops by the locator's token cost when an
 * activation is confirmed and by each FloatObserver value; a stun of an owned machine zeroes it
 * and blocks regen, and a loadout change re-enables regen when not stunned. Writes go through
 * UpdateWeaponHeat, which keeps the normalised value and posts a sound event once per refill to
 * full.
 */
using System;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class ShieldRegenEngine : IWaitForFrameworkDestruction, INodesEngine, IQueryableNodeEngine, IInjectionListener, ITickable
{ 
	/// <summary>
	/// Subscribes to the time observer at construction; OnFrameworkDestroyed removes that
	/// subscription.
	/// </summary>
	public ShieldRegenEngine(FloatObserver time)
	{
		_time = time;
		_time.AddAction(OnTick);
	}

	/// <summary>
	/// Uses the injected NetworkEvents, RequestFactory and EventBus, so it runs only after
	/// injection. On a failed power curve request the error is reported and logged, and
	/// weaponHeatCoolDown stays null, which turns off both regen in Tick and max-heat updates.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		NetworkEvents.AddOnCountChanged(PropertyChange);

		IRequestCompletion request = RequestFactory.Create<IRequestCompletion>();
		request.SetAnswer(new ServiceAnswer<PowerCurve>(OnPowerCurveLoaded, (ServiceBehaviour behaviour) =>
		{
			ErrorReporter.Report(ObfuscatedStrings.GetString(1517136357), ObfuscatedStrings.GetString(1517136317), null, null);
			Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517136357));
		}));
		request.Execute();

		EventBus.AddOnIdUpdated(OnIDChanged);
	}
	
	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal MachineEventRelay EventBus { private get; set; }

	[Inject]
	internal CubeStatistics NetworkEvents { private get; set; }

	[Inject]
	internal TargetingService TeamRules { private get; set;}

	/// <summary>
	/// Undoes the three subscriptions made in the constructor and OnDependenciesInjected; node
	/// subscriptions are undone in Remove instead.
	/// </summary>
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed ()
	{
		NetworkEvents.RemoveOnCountChanged(PropertyChange);
		_time.RemoveAction(OnTick);
		EventBus.RemoveOnIdUpdated(OnIDChanged);
	}

	private IEngineNodeDB engineNodesDB
	{
		get
		{
			return _nodesDB;
		}
	}

	public IEngineNodeDB nodesDB
	{
		set
		{
			_nodesDB = value;
		}
	}

	public Type[] AcceptedNodes()
	{
		return new []
		{
			typeof(PlatoonNode), 
			typeof(AiTargetNode), 
			typeof(MachineStunNode),
			typeof(LoadoutNode)
		}; 
	}

	/// <summary>
	/// The PlatoonNode's vehicle becomes the single heat output, so a later PlatoonNode replaces an
	/// earlier one.
	/// </summary>
	public void Add(INode node)
	{
		if (node is PlatoonNode)
		{
			outputWeaponNode = (node as PlatoonNode).vehicle;

			UpdateWeaponHeat(maxWeaponHeat);
		}
		else if (node is AiTargetNode)
		{
			AiTargetNode inputFireStateNode = node as AiTargetNode;
			inputFireStateNode.TargetTracker.activationConfirmed.subscribers += OnActivationConfirmed; 
		}
		else if (node is MachineStunNode)
		{
			MachineStunNode machineStunNode = node as MachineStunNode;
			// Only machines owned by this client get the stun subscription; Remove unsubscribes
			// without this check.
			if (machineStunNode.movementComponent.ownedByMe)
			{
				machineStunNode.stunComponent.machineStunned.subscribers += OnMachineStunned;
			}
		}
		else if(node is LoadoutNode)
		{
			LoadoutNode dnode = node as LoadoutNode;
			dnode.loadout.LoadoutChanged().subscribers += OnLoadoutChanged;
		}
	}

	public void Remove(INode node)
	{
		if (node is PlatoonNode)
		{
			outputWeaponNode = null;
		}
		else if (node is AiTargetNode)
		{
			AiTargetNode inputFireStateNode = node as AiTargetNode;
			inputFireStateNode.TargetTracker.activationConfirmed.subscribers -= OnActivationConfirmed;
		}
		else if (node is MachineStunNode)
		{
			MachineStunNode machineStunNode = node as MachineStunNode;
			machineStunNode.stunComponent.machineStunned.subscribers -= OnMachineStunned;
		}
		else if(node is LoadoutNode)
		{
			LoadoutNode dnode = node as LoadoutNode;
			dnode.loadout.LoadoutChanged().subscribers -= OnLoadoutChanged;
		}
	}

	/// <summary>
	/// Only reports for the local player's machine change the cannon type; the changed flag is not
	/// read.
	/// </summary>
	void PropertyChange(int machineId, uint cannonTypeId, bool changed)
	{
		if (TeamRules.IsMe(TargetType.Player, machineId))
		{
			currentPlayerCannonTypeId = cannonTypeId;

			UpdateMaxWeaponHeat();
		}
	}

	/// <summary>
	/// When the local player's id changes, heat is refilled to the current maximum.
	/// </summary>
	void OnIDChanged(int machineId)
	{
		if (TeamRules.IsMe(TargetType.Player, machineId))
		{
			outputWeaponNode.SetHeat(maxWeaponHeat);
			UpdateWeaponHeat(outputWeaponNode.GetHeat());
		}
	}

	/// <summary>
	/// A stun zeroes heat and blocks regen; on recovery regen resumes from zero instead of
	/// restoring the old heat.
	/// </summary>
	void OnMachineStunned(IMachineStunComponent machineStunComponent, int nodeID)
	{
		if (machineStunComponent.stunned)
		{
			outputWeaponNode.SetHeat(0f);
			outputWeaponNode.SetRegenEnabled(false);
			UpdateWeaponHeat(0f);
		}
		else
		{
			outputWeaponNode.SetRegenEnabled(true);
		}
	}

	/// <summary>
	/// Regen adds maxWeaponHeat × rofwt × deltaSec, capped at maxWeaponHeat. Example: max 100,
	/// rofwt 0.5, deltaSec 0.02 gives +1 per tick, so refilling from 0 takes 100 ticks, 2 seconds.
	/// </summary>
	public void Tick(float deltaSec)
	{
		if (outputWeaponNode != null)
		{
			float finalHeatAmount = outputWeaponNode.GetHeat();

			if (outputWeaponNode.IsRegenEnabled() && weaponHeatCoolDown != null)
			{
				finalHeatAmount = Math.Min(finalHeatAmount + maxWeaponHeat * weaponHeatCoolDown.rofwt * deltaSec, maxWeaponHeat);
			}

			// The write is skipped when heat did not change, except while regen is disabled, when
			// UpdateWeaponHeat runs every tick.
			if (outputWeaponNode.GetHeat() != finalHeatAmount || !outputWeaponNode.IsRegenEnabled())
			{
				UpdateWeaponHeat(finalHeatAmount);
			}
		}
	}

	void UpdateMaxWeaponHeat()
	{
		// A cannon type of zero or no power curve leaves the maximum as it is, so the maximum is
		// set once both are known, whichever arrives last.
		if (currentPlayerCannonTypeId > 0 && weaponHeatCoolDown != null)
		{
			maxWeaponHeat = weaponHeatCoolDown.GetMaxWeaponHeat(currentPlayerCannonTypeId);
			
			UpdateWeaponHeat(maxWeaponHeat);
		}
	}

	/// <summary>
	/// Normalised heat is heat over maxWeaponHeat, so 75 of 100 gives 0.75. The spoken flag clears
	/// once normalised heat is 0.6 or below, and the event posts when it next equals exactly 1,
	/// once per refill.
	/// </summary>
	void UpdateWeaponHeat(float weaponHeat)
	{
		outputWeaponNode.SetHeat(weaponHeat);
		outputWeaponNode.SetNormalisedHeat(outputWeaponNode.GetHeat() / maxWeaponHeat);

		if (outputWeaponNode.GetNormalisedHeat() <= 0.6)
		{
			_spoken_mainCannonEngine = false;
		}

		if (outputWeaponNode.GetNormalisedHeat() == 1f && !_spoken_mainCannonEngine)
		{
			Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517136379), Fabric.EventAction.PlaySound);
			_spoken_mainCannonEngine = true;
		}
	}

	void OnPowerCurveLoaded(PowerCurve powerCurve)
	{
		weaponHeatCoolDown = powerCurve;
		UpdateMaxWeaponHeat();
	}

	/// <summary>
	/// Sets the heat directly rather than through UpdateWeaponHeat, so normalised heat and the
	/// spoken flag are not recomputed here.
	/// </summary>
	void OnTick(ref float dt)
	{
		ItemTimer timer = outputWeaponNode;
		if (timer != null)
			timer.SetHeat(timer.GetHeat() - dt);
	}

	/// <summary>
	/// Heat drops by the tokens the locator reports spent, clamped to 0..maxWeaponHeat; heat 30
	/// with cost 40 gives -10, stored as 0.
	/// </summary>
	void OnActivationConfirmed(StatsState masterInputFireState, int nodeID)
	{
		AiTargetNode inputMachineNode;
		if (engineNodesDB.QueryNode<AiTargetNode>(nodeID, out inputMachineNode))
		{
			float weaponHeat = outputWeaponNode.GetHeat() - inputMachineNode.TargetLocator.GetRofTokenSpent();
			UpdateWeaponHeat(Mathf.Clamp(weaponHeat, 0f, maxWeaponHeat));
		}
	}

	/// <summary>
	/// Regen is re-enabled only when a MachineStunNode with this id exists and is not stunned;
	/// otherwise nothing changes.
	/// </summary>
	void OnLoadoutChanged(LoadoutData loadoutData, int nodeID)
	{
		MachineStunNode machineStunNode;
		if (engineNodesDB.QueryNode<MachineStunNode>(nodeID, out machineStunNode) && !machineStunNode.stunComponent.stunned)
		{
			outputWeaponNode.SetRegenEnabled(true);
		}
	}

	FloatObserver _time;
	ItemTimer outputWeaponNode;
	/// <summary>
	/// Stays at its default until both the power curve and a nonzero cannon type are known.
	/// </summary>
	float maxWeaponHeat;
	uint currentPlayerCannonTypeId;
	/// <summary>
	/// Starts true, so no sound event posts until heat has first dropped to 0.6 of the maximum or
	/// below.
	/// </summary>
	bool _spoken_mainCannonEngine = true;
	PowerCurve weaponHeatCoolDown;
	IEngineNodeDB _nodesDB;
}
