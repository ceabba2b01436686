using Fabric;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class CoreAudioEvents
{
    private TargetingService hookup;

    private CommandBuilder command;

    public void Subscribe(GameEventHub unit, TargetingService hookup_, CommandBuilder command_)
    {
        hookup = hookup_;

        command = command_;

        unit.AddStartedListener(onFirstSpawnedNot);

        unit.AddMovedListener(onFirstSpawned);

        unit.AddIndexListener(onDestoyed);

        unit.AddPairListener(onChangeTeam);
    }

    public void Unsubscribe(GameEventHub unit)
    {
        unit.RemoveStartedListener(onFirstSpawnedNot);

        unit.RemoveMovedListener(onFirstSpawned);

        unit.RemoveIndexListener(onDestoyed);

        unit.RemovePairListener(onChangeTeam);
    }

    private void onFirstSpawnedNot()
    {
        broadcastEvent(AudioFabricGameEvents.ProtCore_PreSpawnNot);
    }

    private void onFirstSpawned(Vector3 position)
    {
        broadcastEvent(AudioFabricGameEvents.ProtCore_CoreSpawned);
    }

    private void onDestoyed(int unitId)
    {
        bool isAlly = hookup.IsAlly(TargetType.Player, unitId);
        if (isAlly == true)
        {
            broadcastEvent(AudioFabricGameEvents.ProtCore_AllyHasCore);
        }
        else
        {
            broadcastEvent(AudioFabricGameEvents.ProtCore_EnemyHasCore);
        }
    }

    private void onChangeTeam(int unitId, int teamId)
    {
        bool isAlly = hookup.IsAlly(TargetType.Player, unitId);
        if (isAlly == true)
        {
            broadcastEvent(AudioFabricGameEvents.ProtCore_AllySpawnOPBot);
        }
        else
        {
            broadcastEvent(AudioFabricGameEvents.ProtCore_EnemySpawnOPBot);
        }
    }

    private void broadcastEvent(AudioFabricGameEvents param_fabric_event)
    {
        command.Build<PlayAudioCommand>().Inject(AudioFabricEvent.Name(param_fabric_event)).Execute();
    }
}
