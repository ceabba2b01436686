/*
 * What a shot can hit. Player is 0, so it is the default-initialized value.
 */
using System;
using Svelto.ECS.Legacy;

namespace Simulation.Hardware.Weapons
{
	public enum TargetType
	{
		Player,
		Environment,
		TeamBase,
		FusionShield,
		FusionTower,
		None
	}
}
