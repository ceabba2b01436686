/*
 * Lobby state writer that records names from step events and saves state on each one while a save
 * runs. Starting a save clears HasEnded, subscribes to step events, builds SelectedRoomName and
 * starts a fresh name list. Stopping unsubscribes and requests the roster, and the state is marked
 * ended when the roster is not a group.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;

internal sealed class PlatoonMemberSection : LobbyStateWriterBase
{
    [Inject] internal TargetingService TargetingService { private get; set; }
    [Inject] internal TutorialEventHub PlatoonEvents { private get; set; }
    [Inject] internal SessionData PlayerDataService { private get; set; }
    [Inject] internal PlayerTeamService LocalPlayerInfo { private get; set; }

    protected override void OnSaveStarted()
    {
        HasEnded = false;
        PlatoonEvents.AddStepStartedListener(OnStepStarted);
        string sessionName = PlayerDataService.GetSessionName();
        // The room name is the session name, then a fixed string, then the team id, so each team
        // gets a distinct name.
        SelectedRoomName = sessionName + ObfuscatedStrings.GetString(1517060744) + LocalPlayerInfo.GetTeamId().ToString();
        PlayerNames = new List<string>();
    }

    protected override void OnSaveStopped()
    {
        PlatoonEvents.RemoveStepStartedListener(OnStepStarted);
        RequestState(OnRosterReceived);
    }

    protected override void SaveLoadingState()
    {
        SelectedRoomName = null;
        base.SaveLoadingState();
    }

    protected override string GetStateName()
    {
        return GameState.InGame.ToString();
    }

    private void OnStepStarted(SlotData slot)
    {
        // Only slots whose id is an active Player target are recorded, but state is saved on every
        // step.
        if (TargetingService.IsActive(TargetType.Player, slot.id))
            PlayerNames.Add(slot.name);

        SaveState(null);
    }

    private void OnRosterReceived(SquadRoster roster)
    {
        if (!roster.IsGroup())
            MarkEnded();
    }
}
