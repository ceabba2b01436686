/*
 * The constructor registers five bindings through AddBinding. Each call names two types followed
 * by one or two further type arguments. The last two calls name the same event type twice.
 */
using SocialServiceLayer;
using Svelto.Context;
using Robocraft.GUI;
using UnityEngine;
using Svelto.ECS;

internal sealed class ComponentRegistrationModule : BindingModuleBase, BindingModuleBase2, IInstaller
{
	public ComponentRegistrationModule()
	{
		this.AddBinding<MachineComponent, DevMessageEvent, string>();
		this.AddBinding<ClanComponent, MaintenanceModeEvent, string>();
		this.AddBinding<TeamComponent, BrawlChangedEventHandler, int, bool>();
		this.AddBinding<DuplicateLoginEvent, DuplicateLoginEvent, string>();
		this.AddBinding<BannedEvent, BannedEvent, string>();
	}
}
