/*
 * Keeps every ShieldComponent handed to it and switches them in bulk. It subscribes to a team
 * shield toggle event at injection and unsubscribes when the framework is destroyed. On each
 * event, it enables or disables every stored shield whose isEnemy flag matches whether Teams.aanq
 * rejects the team.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.ES.Legacy;

internal sealed class ShieldEngine : global::Svelto.Context.IWaitForFrameworkDestruction, global::Svelto.ES.Legacy.IEngine, global::IInjectionListener
{
	void global::IInjectionListener.OnDependenciesInjected()
	{
		this.ShieldEvents.AddListener(new global::System.Action<int, bool>(this.OnShieldToggled));
	}

	void global::Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.ShieldEvents.RemoveListener(new global::System.Action<int, bool>(this.OnShieldToggled));
	}

	[global::Svelto.IoC.Inject]
	internal global::BoolArrayNotifier ShieldEvents
	{
		private get
		{
			return this.shieldEvents;
		}
		set
		{
			this.shieldEvents = value;
		}
	}

	[global::Svelto.IoC.Inject]
	internal global::TargetingService Teams
	{
		private get
		{
			return this.teams;
		}
		set
		{
			this.teams = value;
		}
	}

	private void OnShieldToggled(int teamId, bool enabled)
	{
		// isEnemy is the negation of Teams.aanq(teamId). For example, if aanq(3) returns false, a
		// toggle for team 3 reaches every shield marked isEnemy and leaves the rest alone.
		bool isEnemy = !this.Teams.aanq(teamId);
		for (int i = 0; i < this.shields.Count; i++)
		{
			if (this.shields[i].isEnemy == isEnemy)
			{
				this.shields[i].EnableShield(enabled);
			}
		}
	}

	/// <summary>
	/// Declares ShieldComponent as the only component type this engine takes.
	/// </summary>
	public Type[] AcceptedComponents()
	{
		return new Type[]
		{
			typeof(ShieldComponent)
		};
	}

	public void Add(IComponent component)
	{
		// The as cast yields null for any other component type.
		this.shields.Add(component as ShieldComponent);
	}

	public void Remove(IComponent component)
	{
		this.shields.Remove(component as ShieldComponent);
	}

	private global::BoolArrayNotifier shieldEvents;

	private global::TargetingService teams;

	private List<ShieldComponent> shields = new List<ShieldComponent>();
}
