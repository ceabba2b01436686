/*
 * Keeps a JSON file named states.json up to date with the local player's current state, and does
 * so only in a Windows player build. Subclasses supply the state name and call StartSaving,
 * MarkEnded and SaveState. Each save uses a given SquadRoster or first requests one from the
 * service layer, then rewrites the whole file. StartSaving writes once, queues a loading-state
 * write on the world-switch tasks, and hooks application quit so the file gets marked ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Authentication;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal abstract class LobbyStateWriterBase : IWaitForFrameworkDestruction
{
    protected enum GameState
    {
        InGame,
        Loading,
        Lobby
    }

    private  string                 m_pingFileLocation = string.Empty;
    /// <summary>
    /// Cleared in the constructor on every platform except the Windows player. When false,
    /// StartSaving, SaveState and OnFrameworkDestroyed all return at once.
    /// </summary>
    private  bool                   m_shouldWritePingStates = true;
    protected List<string>          PlayerNames;
    protected string                SelectedRoomName;
    protected bool                  HasEnded;
    /// <summary>
    /// While true, a write records the Loading state name instead of GetStateName().
    /// </summary>
    private  bool                   m_waitingForPingIntervalToPass;

    [Inject]
    internal WorldSwitchService             CoroutineRunner { private get; set; }
    [Inject]
    internal ServiceContainer               ServiceRequestFactory { private get; set; }
    [Inject]
    internal IFrameworkLifecycle            LifecycleHook { private get; set; }
    
    public LobbyStateWriterBase()
    {
        m_pingFileLocation = Application.dataPath;

        if(Application.platform == RuntimePlatform.WindowsPlayer) {
            // Going up two levels from Application.dataPath puts the file in the folder that
            // contains the game's folder rather than inside the game's folder.
            m_pingFileLocation += "/../../";
        } else {
            m_shouldWritePingStates = false;
        }

        m_pingFileLocation += "states.json";
    }

    protected abstract string GetStateName();

    protected void StartSaving()
    {
        if (!m_shouldWritePingStates)
        {
            return;
        }
        
        SaveState(null);
        
        CoroutineRunner.GetWorldSwitchTasks().Add(_UpdatePingState());

        OnSaveStarted();
        
        // The quit handler sets HasEnded and saves, so the file reports the session as ended when
        // the application quits.
        LifecycleHook.AddQuitHandler(_UpdatePingStateFromEventCommand);
    }

    public virtual void OnFrameworkDestroyed()
    {
        if(!m_shouldWritePingStates)
        {
            return;
        }

        // Unregisters the quit handler added in StartSaving. It is skipped when writing is
        // disabled, matching StartSaving, which never added the handler in that case.
        OnSaveStopped();
        LifecycleHook.RemoveQuitHandler(_UpdatePingStateFromEventCommand);
    }

    protected virtual void SaveLoadingState()
    {
        // Marks this as a loading-state write; _UpdatePingStateFromPingData reads this flag to
        // choose the mode it records.
        m_waitingForPingIntervalToPass = true;
        SaveState(null);
        m_waitingForPingIntervalToPass = false;
    }

    protected virtual void OnSaveStarted()
    {
    }

    protected virtual void OnSaveStopped()
    {
    }

    protected void SaveState(SquadRoster pingResponse)
    {
        if (!m_shouldWritePingStates)
        {
            return;
        }

        // A roster supplied by the caller is written directly. With null, the current roster is
        // fetched first and written from the success callback.
        if (pingResponse != null)
        {
            _UpdatePingStateFromPingData(pingResponse);
        }
        else
        {
            RequestState(_UpdatePingStateFromPingData);
        }
    }

    protected void MarkEnded()
    {
        HasEnded = true;

        SaveState(null);
    }
    
    /// <summary>
    /// Only the success callback writes anything; failures are passed to ErrorReporter2.ShowError.
    /// </summary>
    protected void RequestState(Action<SquadRoster> onSuccess)
    {
        ((IServiceRequestFactory)ServiceRequestFactory).Create<ClanInfoRequest4>().SetAnswer(new ServiceAnswer<SquadRoster>(onSuccess, behaviour => ErrorReporter2.ShowError(behaviour))).Execute();
    }
    
    private void _UpdatePingStateFromEventCommand()
    {
        HasEnded = true;
        
        SaveState(null);
    }

    private void _UpdatePingStateFromPingData(SquadRoster pingResponse)
    {
        Dictionary<string, object> data;
        Dictionary<string, object> root;
        Dictionary<string, object> localPlayer;
        
        string localPlayerName = getPlayerName();
        string[] players = _createPlayersArray(pingResponse);
        int size = players.Length;
        string divisionCode = _tryGetDivisionCode(pingResponse);
        
        // The root holds a nested local-player object, the mode and the player list. It gets an
        // ended marker only once HasEnded is set, and a nested section with the division code and
        // player count only when a code is found.
        localPlayer = new Dictionary<string, object>();
        localPlayer[ObfuscatedStrings.GetString(1517078652)] = localPlayerName;

        root = new Dictionary<string, object>();
        root[ObfuscatedStrings.GetString(1517078638)] = localPlayer;
        
        string mode;
        
        if(m_waitingForPingIntervalToPass)
        {
            mode = GameState.Loading.ToString();
        }
        else
        {
            mode = GetStateName();
        }
        
        root[ObfuscatedStrings.GetString(1517078627)] = mode;
        root[ObfuscatedStrings.GetString(1517078611)] = players;
        
        if(HasEnded)
        {
            root[ObfuscatedStrings.GetString(1517078590)] = true; 
        }

        if(divisionCode != null)
        {
            data = new Dictionary<string, object>();
            data[ObfuscatedStrings.GetString(1517078565)] = divisionCode;
            data[ObfuscatedStrings.GetString(1517078549)] = size;
            root[ObfuscatedStrings.GetString(1517078535)] = data;
        }
        
        string json = RoboCraft.MiniJSON.Json.Serialize(root);
        // FileMode.Create truncates an existing file, so each save replaces the whole document
        // rather than appending to it.
        using (FileStream stream = new FileStream(m_pingFileLocation, FileMode.Create))
        {
            using (StreamWriter sr = new StreamWriter(stream))
            {
                sr.Write(json);
            }
        }
    }

    private IEnumerator _UpdatePingState()
    {
        SaveLoadingState();
        yield break;
    }

    private string[] _createPlayersArray(SquadRoster pingResponse)
    {
        // In a group, the names come from the roster. Outside a group, PlayerNames set by a
        // subclass is used, and if that is null only the local username is written.
        if (pingResponse.IsGroup())
        {
            return pingResponse.Members().Select(p => p.Name).ToArray();
        }
        
        if (PlayerNames != null)
        {
            return PlayerNames.ToArray();
        }
        return new[] {getPlayerName()};            
    }

    private string _tryGetDivisionCode(SquadRoster pingResponse)
    {
        // The group owner's name takes priority over SelectedRoomName; a null result means the
        // division section is left out.
        if (pingResponse.IsGroup())
            return pingResponse.OwnerName();

        if (SelectedRoomName != null)
            return SelectedRoomName;

        return null;
    }

    private string getPlayerName()
    {
        return User.Instance().Username;
    }
}
