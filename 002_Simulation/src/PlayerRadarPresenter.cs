/*
 * Drives a minimap view from game events. Registration, spawn and removal events build a table of
 * tracked players, and radar and spotting events set flags on those entries. A per-frame routine
 * turns the flags and rigidbody positions into sprite updates. The local player's icon follows its
 * rigidbody and camera yaw on every step, while other players are re-evaluated on every tenth
 * step. The view, camera, bounds and texture come in through setters and must be set before the
 * events that use them; the routine starts when the local player registers or spawns, and stops
 * when that player despawns or is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

internal sealed class PlayerRadarPresenter : IWaitForFrameworkDestruction, IInjectionListener, IStatsListener
{
    MinimapView      _minimapView;
    /// <summary>
    /// World-space corners that WorldToMap normalizes against; only their x and z are read.
    /// </summary>
    Vector3          _worldMin;
    Vector3          _worldMax;
    Texture          _mapTexture;
    /// <summary>
    /// Stays null until RegisterMainPlayer runs, and UpdateMainPlayer reads it on every routine
    /// step.
    /// </summary>
    TrackedPlayer    _mainPlayer;
    /// <summary>
    /// The local player's radar with the largest range; only events from this radar change
    /// IsInRadar.
    /// </summary>
    CubeEnemyRadar   _bestRadar;
    /// <summary>
    /// Allocated at the end of injection and started or stopped as the local player spawns,
    /// registers, despawns or is removed.
    /// </summary>
    ITaskRoutine     _updateRoutine;
    SimulationCamera _camera;

    /// <summary>
    /// Ids that the routine visits every tenth step; a List, so the same id can appear more than
    /// once.
    /// </summary>
    readonly List<int>                       _playerIds      = new List<int>();
    /// <summary>
    /// Looked up by a secondary id that callers derive from the player id through
    /// TargetIdResolver.GetSecondaryValue.
    /// </summary>
    readonly Dictionary<int, TrackedPlayer>  _trackedPlayers = new Dictionary<int, TrackedPlayer>();
    /// <summary>
    /// All radars reported for the local player; FindBestRadar scans this list when the best radar
    /// is dropped.
    /// </summary>
    readonly List<CubeEnemyRadar>            _radars         = new List<CubeEnemyRadar>();

    /// <summary>
    /// Starts as an empty delegate that no removal can take out, so NotifyUpdate can invoke it
    /// without a null check.
    /// </summary>
    Action<float> _onUpdate = delegate { };

    [Inject] public NameRegistry        PlayerDataService  { private get; set; }
    [Inject] public TargetingService    TeamService        { private get; set; }
    [Inject] public TargetLinkIndex     TargetIdResolver   { private get; set; }
    [Inject] public RigidbodyLocator    RigidbodyResolver  { private get; set; }
    [Inject] public EnemyRadarNotifier  EnemyRadarRegistry { private get; set; }
    [Inject] public TutorialEventHub    PlayerEventSource  { private get; set; }
    [Inject] public MachineEventRelay   SpawnEventSource   { private get; set; }
    [Inject] public SpotEventDispatcher TowerEventSource   { private get; set; }
    [Inject] public PlayerTeamService   TeamInfoService    { private get; set; }
    [Inject] public StatsRegistry       ViewRegistrar      { private get; set; }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
    /// listener while the delegate chain is rebuilt.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddUpdateListener(Action<float> listener)
    {
        _onUpdate += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveUpdateListener(Action<float> listener)
    {
        _onUpdate -= listener;
    }

    /// <summary>
    /// Wires the event sources to the handlers: step started to OnPlayerRegistered, step completed
    /// to OnPlayerRemoved, step skipped to OnPlayerSpawned, id updates to OnPlayerDespawned, and
    /// radar removed and updated events to OnPlayerEnteredRadar and OnPlayerLeftRadar.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        PlayerEventSource.AddStepStartedListener(new Action<SlotData>(OnPlayerRegistered));
        PlayerEventSource.AddStepCompletedListener(new Action<MachineRemovedData>(OnPlayerRemoved));
        PlayerEventSource.AddStepSkippedListener(new Action<SlotData>(OnPlayerSpawned));
        SpawnEventSource.AddOnIdUpdated(new Action<int>(OnPlayerDespawned));
        EnemyRadarRegistry.SubscribeAdded(new Action<int, CubeEnemyRadar>(OnRadarAdded));
        EnemyRadarRegistry.SubscribeChanged(new Action<int, bool, CubeEnemyRadar>(OnRadarChanged));
        EnemyRadarRegistry.SubscribeRemoved(new Action<int, CubeEnemyRadar>(OnPlayerEnteredRadar));
        EnemyRadarRegistry.SubscribeUpdated(new Action<int, CubeEnemyRadar>(OnPlayerLeftRadar));
        TowerEventSource.AddOnPlayerSpotted(new Action<int>(OnPlayerSpotted));
        TowerEventSource.AddOnPlayerUnspotted(new Action<int>(OnPlayerUnspotted));
        // The routine is only allocated here; it does not run until a local-player spawn or
        // registration calls Start.
        _updateRoutine = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumeratorProvider(new Func<IEnumerator>(UpdatePlayers));
    }

    /// <summary>
    /// Pairs with the Register call in SetMinimapView.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        ViewRegistrar.Unregister(this);
    }

    /// <summary>
    /// Freshly built delegates still detach the earlier subscriptions, because delegate equality
    /// compares target and method.
    /// </summary>
    public void UnregisterCallbacks()
    {
        PlayerEventSource.RemoveStepStartedListener(new Action<SlotData>(OnPlayerRegistered));
        SpawnEventSource.RemoveOnIdUpdated(new Action<int>(OnPlayerDespawned));
        PlayerEventSource.RemoveStepCompletedListener(new Action<MachineRemovedData>(OnPlayerRemoved));
        PlayerEventSource.RemoveStepSkippedListener(new Action<SlotData>(OnPlayerSpawned));
        EnemyRadarRegistry.UnsubscribeAdded(new Action<int, CubeEnemyRadar>(OnRadarAdded));
        EnemyRadarRegistry.UnsubscribeChanged(new Action<int, bool, CubeEnemyRadar>(OnRadarChanged));
        EnemyRadarRegistry.UnsubscribeRemoved(new Action<int, CubeEnemyRadar>(OnPlayerEnteredRadar));
        EnemyRadarRegistry.UnsubscribeUpdated(new Action<int, CubeEnemyRadar>(OnPlayerLeftRadar));
        TowerEventSource.RemoveOnPlayerSpotted(new Action<int>(OnPlayerSpotted));
        TowerEventSource.RemoveOnPlayerUnspotted(new Action<int>(OnPlayerUnspotted));
    }

    /// <summary>
    /// Only the Minimal style hides the minimap; other styles leave its active state unchanged.
    /// </summary>
    public void SetStyle(ScreenLayer style)
    {
        if (style == ScreenLayer.Minimal)
            SetMinimapActive(false);
    }

    /// <summary>
    /// Ignores the local player and untracked players, and changes IsInRadar only when the event
    /// comes from the current best radar; the sprite itself changes at the next tenth-step
    /// visibility pass.
    /// </summary>
    void OnPlayerLeftRadar(int playerId, CubeEnemyRadar radar)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!TeamService.IsMe(TargetType.Player, playerId) && _trackedPlayers.ContainsKey(machineId))
        {
            TrackedPlayer player = _trackedPlayers[machineId];
            if (radar == _bestRadar)
                player.IsInRadar = false;
        }
    }

    void OnPlayerEnteredRadar(int playerId, CubeEnemyRadar radar)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!TeamService.IsMe(TargetType.Player, playerId) && _trackedPlayers.ContainsKey(machineId))
        {
            TrackedPlayer player = _trackedPlayers[machineId];
            if (radar == _bestRadar)
                player.IsInRadar = true;
        }
    }

    /// <summary>
    /// Sets the flag for any tracked non-local player, but the immediate ping is only for
    /// non-allies.
    /// </summary>
    void OnPlayerSpotted(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!TeamService.IsMe(TargetType.Player, playerId) && _trackedPlayers.ContainsKey(machineId))
        {
            TrackedPlayer player = _trackedPlayers[machineId];
            player.IsSpotted = true;
            if (!TeamService.IsAlly(TargetType.Player, playerId))
                _minimapView.PingSpottedPlayer(playerId);
        }
    }

    void OnPlayerUnspotted(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!TeamService.IsMe(TargetType.Player, playerId) && _trackedPlayers.ContainsKey(machineId))
        {
            TrackedPlayer player = _trackedPlayers[machineId];
            player.IsSpotted = false;
        }
    }

    /// <summary>
    /// Must run before any event that touches the view, since nearly every handler dereferences
    /// _minimapView.
    /// </summary>
    public void SetMinimapView(MinimapView minimapView)
    {
        _minimapView = minimapView;
        ViewRegistrar.Register(this);
    }

    public void SetCamera(SimulationCamera camera)
    {
        _camera = camera;
    }

    public void UpdateBasePosition(Vector3 position, bool isMyTeam)
    {
        _minimapView.SetBasePosition(WorldToMap(position), isMyTeam);
    }

    public void UpdateTowerPosition(Vector3 position, int towerId)
    {
        _minimapView.SetTowerPosition(WorldToMap(position), towerId);
    }

    public void SetTowerTeam(bool isMyTeam, int towerId)
    {
        _minimapView.SetTowerTeam(isMyTeam, towerId);
    }

    public void SetWorldBounds(Vector3 min, Vector3 max)
    {
        _worldMin = min;
        _worldMax = max;
    }

    public void SetMapTexture(Texture texture)
    {
        _mapTexture = texture;
    }

    /// <summary>
    /// Non-local players are registered with slot.icon.LastWeaponIndex as both the dictionary key
    /// and the rigidbody lookup id.
    /// </summary>
    void OnPlayerRegistered(SlotData slot)
    {
        if (TeamService.IsMe(TargetType.Player, slot.id))
            RegisterMainPlayer(slot.id);
        else
            RegisterPlayer(slot.id, slot.icon.LastWeaponIndex);
    }

    /// <summary>
    /// Removing the local player also calls UnregisterMainPlayer, which detaches every handler
    /// subscribed at injection.
    /// </summary>
    void OnPlayerRemoved(MachineRemovedData data)
    {
        int playerId = data.MachineId;
        if (TeamService.IsMe(TargetType.Player, playerId))
            UnregisterMainPlayer();
        else
            UnregisterPlayer(playerId);
    }

    /// <summary>
    /// For a non-local player only the id is queued; the tracked entry must already exist, or
    /// UpdateVisibility and UpdatePlayerSprite skip it.
    /// </summary>
    void OnPlayerSpawned(SlotData slot)
    {
        int playerId = slot.id;
        if (TeamService.IsMe(TargetType.Player, playerId))
        {
            _minimapView.RegisterMainPlayer();
            _updateRoutine.Start(null, null);
            SetMinimapActive(true);
        }
        else
        {
            // RegisterPlayer also adds the id, so a registered player who then spawns is listed
            // twice and is updated twice per pass.
            _playerIds.Add(playerId);
        }
    }

    void OnPlayerDespawned(int playerId)
    {
        if (TeamService.IsMe(TargetType.Player, playerId))
        {
            _minimapView.UnregisterMainPlayer();
            // Guards the case where injection has not yet allocated the routine.
            if (_updateRoutine != null)
                _updateRoutine.Stop();
            SetMinimapActive(false);
        }
        else
        {
            // The tracked entry and its threat and spotted state are kept; only the sprite is
            // hidden and one occurrence of the id is dropped, so a later spawn can queue the id
            // again.
            int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
            if (_trackedPlayers.ContainsKey(machineId))
            {
                TrackedPlayer player = _trackedPlayers[machineId];
                SetPlayerEnabled(player, false);
                _playerIds.Remove(playerId);
            }
        }
    }

    /// <summary>
    /// The rigidbody is found through the secondary id derived from the player id, unlike
    /// RegisterPlayer, which takes its key from the caller.
    /// </summary>
    void RegisterMainPlayer(int playerId)
    {
        _mainPlayer = new TrackedPlayer();
        _mainPlayer.Id = playerId;
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        _mainPlayer.Rigidbody = RigidbodyResolver.GetRigidbody(TargetType.Player, machineId);
        _minimapView.RegisterMainPlayer();
        _updateRoutine.Start(null, null);
        _minimapView.OnInitialGuiDisabled();
    }

    /// <summary>
    /// Re-queries the resolver so a body whose GameObject went inactive is replaced by whatever
    /// body the resolver now returns.
    /// </summary>
    void RefreshMainPlayerRigidbody()
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, _mainPlayer.Id);
        _mainPlayer.Rigidbody = RigidbodyResolver.GetRigidbody(TargetType.Player, machineId);
    }

    void UnregisterMainPlayer()
    {
        _minimapView.UnregisterMainPlayer();
        if (_updateRoutine != null)
            _updateRoutine.Stop();
        SetMinimapActive(false);
        // Nothing in this class subscribes again, so after this call later player, radar and spot
        // events are no longer handled.
        UnregisterCallbacks();
    }

    void SetMinimapActive(bool active)
    {
        _minimapView.gameObject.SetActive(active);
    }

    /// <summary>
    /// Maps the owner through GetValue rather than GetSecondaryValue, and keeps only radars owned
    /// by the local player.
    /// </summary>
    void OnRadarAdded(int ownerId, CubeEnemyRadar radar)
    {
        int playerId = TargetIdResolver.GetValue(TargetType.Player, ownerId);
        if (TeamService.IsMe(TargetType.Player, playerId))
        {
            _radars.Add(radar);
            // The comparison is strict, so a later radar with equal range does not replace the
            // current best one.
            if (_bestRadar == null || radar.GetRange() > _bestRadar.GetRange())
                _bestRadar = radar;
        }
    }

    /// <summary>
    /// Removes the radar whatever the enabled flag says; IsInRadar values set by the old best radar
    /// stay until the new best radar reports.
    /// </summary>
    void OnRadarChanged(int ownerId, bool enabled, CubeEnemyRadar radar)
    {
        int playerId = TargetIdResolver.GetValue(TargetType.Player, ownerId);
        if (TeamService.IsMe(TargetType.Player, playerId))
        {
            _radars.Remove(radar);
            if (radar == _bestRadar)
            {
                _bestRadar = null;
                FindBestRadar();
            }
        }
    }

    /// <summary>
    /// Picks the first radar with the largest positive range, e.g. ranges 50, 120, 120 select the
    /// first 120. With an empty list or no positive range, _bestRadar stays null as the caller left
    /// it.
    /// </summary>
    void FindBestRadar()
    {
        float bestRange = 0f;
        for (int i = 0; i < _radars.Count; i++)
        {
            float range = _radars[i].GetRange();
            if (range > bestRange)
            {
                bestRange = range;
                _bestRadar = _radars[i];
            }
        }
    }

    /// <summary>
    /// Sends whatever SetMapTexture stored; it is null if SetMapTexture was never called.
    /// </summary>
    public void ApplyMapTexture()
    {
        _minimapView.SetTexture(_mapTexture);
    }

    public void NotifyUpdate(float deltaTime)
    {
        _onUpdate(deltaTime);
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException if the player was never registered under
    /// this key or has already been removed.
    /// </summary>
    void UnregisterPlayer(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        TrackedPlayer player = _trackedPlayers[machineId];
        // The sprite is disabled through Enable before the view unregisters the id and the entry
        // is dropped.
        SetPlayerEnabled(player, false);
        _playerIds.Remove(playerId);
        _minimapView.UnregisterPlayer(playerId);
        _trackedPlayers.Remove(machineId);
    }

    void RegisterPlayer(int playerId, int machineId)
    {
        _playerIds.Add(playerId);
        TrackedPlayer player = new TrackedPlayer();
        player.Id = playerId;
        player.Rigidbody = RigidbodyResolver.GetRigidbody(TargetType.Player, machineId);
        // Indexer assignment replaces any existing entry for the key, so registering again resets
        // its flags and threat.
        _trackedPlayers[machineId] = player;
        string playerName = string.Empty;
        PlayerDataService.TryGetName(playerId, out playerName);
        int myPlatoonId = TeamInfoService.GetPlatoonId();
        int playerPlatoonId = TeamInfoService.GetPlatoonId(playerName);
        bool hasPlatoon = TeamInfoService.HasPlatoon(playerName);
        // The platoon-mate flag needs both that the player has a platoon and that the ids match,
        // so a missing platoon never counts as shared.
        _minimapView.RegisterPlayer(playerId, TeamService.IsAlly(TargetType.Player, playerId), hasPlatoon && myPlatoonId == playerPlatoonId);
    }

    /// <summary>
    /// Infinite coroutine that yields once per frame and keeps running until the routine is
    /// stopped.
    /// </summary>
    IEnumerator UpdatePlayers()
    {
        int frame = 0;
        while (true)
        {
            // The counter stays between 0 and 9: step 0 does a full pass, steps 1 to 9 update only
            // the main player, and step 10 wraps back to 0.
            frame = frame % 10;
            UpdateMainPlayer();
            // The frame == 0 test sits inside the loop condition, so on nine of every ten steps
            // the body is skipped entirely.
            for (int i = 0; frame == 0 && i < _playerIds.Count; i++)
            {
                int playerId = _playerIds[i];
                UpdateVisibility(playerId);
                UpdatePlayerSprite(playerId);
            }
            frame = frame + 1;
            yield return null;
        }
    }

    /// <summary>
    /// Checks run in priority order: allies are always shown, then enemies flagged AlwaysVisible
    /// are hidden unless spotted, then everyone else is shown if in the best radar's range,
    /// carrying positive threat or spotted.
    /// </summary>
    void UpdateVisibility(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!_trackedPlayers.ContainsKey(machineId))
            return;

        TrackedPlayer player = _trackedPlayers[machineId];
        if (TeamService.IsAlly(TargetType.Player, playerId))
        {
            SetPlayerEnabled(player, true);
            return;
        }

        if (player.AlwaysVisible && !player.IsSpotted)
        {
            SetPlayerEnabled(player, false);
            return;
        }

        // Example: an enemy with IsInRadar false and Threat 0 but IsSpotted true is enabled.
        SetPlayerEnabled(player, player.IsInRadar || player.Threat > 0 || player.IsSpotted);
    }

    void UpdateMainPlayer()
    {
        if (_mainPlayer.Rigidbody != null)
        {
            // An inactive body triggers a re-lookup before its position is read.
            if (!_mainPlayer.Rigidbody.gameObject.activeInHierarchy)
                RefreshMainPlayerRigidbody();

            Rigidbody rigidbody = _mainPlayer.Rigidbody;
            Vector2 position = WorldToMap(rigidbody.worldCenterOfMass);
            Vector3 euler = _camera.transform.rotation.eulerAngles;
            // Keeps only yaw and moves it to z with its sign flipped, so a 90 degree heading
            // becomes a -90 degree turn in the map plane while pitch and roll are dropped.
            euler.z = -euler.y;
            euler.x = 0f;
            euler.y = 0f;
            Quaternion cameraRotation = Quaternion.Euler(euler);
            euler = rigidbody.rotation.eulerAngles;
            euler.z = -euler.y;
            euler.x = 0f;
            euler.y = 0f;
            Quaternion playerRotation = Quaternion.Euler(euler);
            _minimapView.UpdatePlayerSprite(position, playerRotation, cameraRotation);
        }
    }

    /// <summary>
    /// Other players get position only, with identity rotation, and only while enabled and holding
    /// a rigidbody.
    /// </summary>
    void UpdatePlayerSprite(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (!_trackedPlayers.ContainsKey(machineId))
            return;

        TrackedPlayer player = _trackedPlayers[machineId];
        if (!player.IsEnabled)
            return;

        Rigidbody rigidbody = player.Rigidbody;
        if (rigidbody != null)
        {
            Vector2 position = WorldToMap(rigidbody.worldCenterOfMass);
            _minimapView.UpdateSprite(playerId, position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Scales world x and z into fractions of the bounds; with min (0,_,0), max (200,_,100) and
    /// position (50,_,75) the result is (0.25, 0.75). Positions outside the bounds fall outside
    /// 0..1, and equal bounds on an axis give infinity or NaN.
    /// </summary>
    Vector2 WorldToMap(Vector3 worldPosition)
    {
        Vector2 mapPosition = Vector2.zero;
        mapPosition.x = (worldPosition.x - _worldMin.x) / (_worldMax.x - _worldMin.x);
        mapPosition.y = (worldPosition.z - _worldMin.z) / (_worldMax.z - _worldMin.z);
        return mapPosition;
    }

    /// <summary>
    /// Acts only on a change of state, so Enable and the ping fire once per transition rather than
    /// on every tenth-step pass.
    /// </summary>
    void SetPlayerEnabled(TrackedPlayer player, bool enabled)
    {
        if (player.IsEnabled != enabled)
        {
            player.IsEnabled = enabled;
            _minimapView.Enable(player.Id, player.IsEnabled);
            if (enabled && player.IsSpotted)
                _minimapView.PingSpottedPlayer(player.Id);
        }
    }

    /// <summary>
    /// Returns false for players that are not tracked.
    /// </summary>
    public bool IsPlayerEnabled(int playerId)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        return _trackedPlayers.ContainsKey(machineId) && _trackedPlayers[machineId].IsEnabled;
    }

    /// <summary>
    /// Threat accumulates and can go down with negative values, e.g. +2 then -2 leaves 0, which no
    /// longer keeps an enemy visible; untracked ids are ignored.
    /// </summary>
    public void AddPlayerThreat(int playerId, int threat)
    {
        int machineId = TargetIdResolver.GetSecondaryValue(TargetType.Player, playerId);
        if (_trackedPlayers.ContainsKey(machineId))
        {
            TrackedPlayer player = _trackedPlayers[machineId];
            player.Threat += threat;
        }
    }

    /// <summary>
    /// Takes the dictionary key directly instead of deriving it from a player id.
    /// </summary>
    public void SetPlayerAlwaysVisible(int machineId, bool alwaysVisible)
    {
        if (_trackedPlayers.ContainsKey(machineId))
            _trackedPlayers[machineId].AlwaysVisible = alwaysVisible;
    }

    /// <summary>
    /// A reference type, so flags set on an instance fetched from the dictionary change the stored
    /// entry without writing it back.
    /// </summary>
    sealed class TrackedPlayer
    {
        public int       Id;
        public bool      IsEnabled;
        public bool      IsInRadar;
        public int       Threat;
        public bool      AlwaysVisible;
        public bool      IsSpotted;
        public Rigidbody Rigidbody;
    }
}
