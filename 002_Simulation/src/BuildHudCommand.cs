/*
 * Overrides BuildView so the stats view is one game object built by name through
 * GameObjectFactory.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.Factories;
using UnityEngine;

internal sealed class BuildHudCommand : BattleStatsPresenter
{
    protected override void BuildView()
    {
        GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141565));
    }
}
