/*
 * Tracks a time window opened by blocked shots. When blocks are destroyed inside that window for a
 * team other than the recorded one, it tallies them per team and cube type and returns their
 * summed CPU rating. Tallies wait in _pendingBonuses until Flush sends them as one network event
 * and clears them. Flush runs every 5 seconds while anything is pending, when the game timer runs
 * out, during a world switch, or when ComputeBonus asks for it. Listeners are added once
 * dependencies are injected and removed when the framework is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Network.Events;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Ticker;

internal sealed class ProtectTeamMateBonusTracker : IWaitForFrameworkDestruction, IInjectionListener, ITickable
{
    float _timeUntilFlush;
    ProtectBonusRecord _record;
    MachineEventRelay _buildEvents;
    ConfigProvider _costService;
    WorldSwitchService _scheduler;
    IEventDispatcher _networkSender;
    GameTimer _timer;
    /// <summary>
    /// Maps team id to cube type id to destroyed count. For example, two blocks of cube 7 and one
    /// of cube 9 for team 1 give {1: {7: 2, 9: 1}}.
    /// </summary>
    readonly Dictionary<int, Dictionary<uint, uint>> _pendingBonuses = new Dictionary<int, Dictionary<uint, uint>>();

    [Inject]
    internal MachineEventRelay BuildEvents
    {
        private get { return _buildEvents; }
        set { _buildEvents = value; }
    }

    [Inject]
    internal ConfigProvider CostService
    {
        private get { return _costService; }
        set { _costService = value; }
    }

    [Inject]
    internal WorldSwitchService Scheduler
    {
        private get { return _scheduler; }
        set { _scheduler = value; }
    }

    [Inject]
    internal IEventDispatcher NetworkSender
    {
        private get { return _networkSender; }
        set { _networkSender = value; }
    }

    [Inject]
    internal GameTimer Timer
    {
        private get { return _timer; }
        set { _timer = value; }
    }

    void OnWorldSwitching(WorldSwitchMode mode)
    {
        // The flush is queued as a world-switch task instead of running immediately.
        Scheduler.GetWorldSwitchTasks().Add(FlushOnSwitch());
    }

    public void OnDependenciesInjected()
    {
        Scheduler.AddWorldSwitchingListener(new Action<WorldSwitchMode>(OnWorldSwitching));
        BuildEvents.AddOnShotFired(new Action<WeaponTargetState>(OnShotFired));
        Timer.AddTimeUpListener(new Action(Flush));
    }

    public void OnFrameworkDestroyed()
    {
        Scheduler.RemoveWorldSwitchingListener(new Action<WorldSwitchMode>(OnWorldSwitching));
        BuildEvents.RemoveOnShotFired(new Action<WeaponTargetState>(OnShotFired));
        Timer.RemoveTimeUpListener(new Action(Flush));
    }

    public void Tick(float deltaTime)
    {
        // The countdown runs only while tallies are pending. It starts at 0, so the first tick
        // after something becomes pending flushes at once.
        if (_pendingBonuses.Count == 0)
            return;

        _timeUntilFlush -= deltaTime;
        if (_timeUntilFlush <= 0f)
        {
            Flush();
            _timeUntilFlush = 5f;
        }
    }

    public void ResetRecord()
    {
        _record = null;
    }

    public uint ComputeBonus(int teamId, FasterList<Block> destroyedBlocks, bool flushNow)
    {
        uint bonus = 0u;

        // All three conditions are needed: a recorded shot, a team different from the recorded
        // one, and less than 10 seconds since that shot. Otherwise the bonus is 0 and nothing is
        // tallied.
        if (_record != null && _record.GetTeamId() != teamId
            && (DateTime.UtcNow - _record.GetStartTime()).TotalSeconds < 10d)
        {
            bonus = RecordDestroyedBlocks(destroyedBlocks, teamId);
        }

        if (flushNow)
            Flush();

        return bonus;
    }

    void OnShotFired(WeaponTargetState state)
    {
        // Only blocked shots whose two indices differ start or restart the window; the single
        // record is reused and overwritten each time.
        if (!state.isBlocked || state.primaryIndex == state.secondaryIndex)
            return;

        if (_record == null)
            _record = new ProtectBonusRecord();

        _record.SetTeamId(state.secondaryIndex);
        _record.SetStartTime(DateTime.UtcNow);
    }

    IEnumerator FlushOnSwitch()
    {
        Flush();
        yield break;
    }

    void Flush()
    {
        if (_pendingBonuses.Count == 0)
            return;

        NetworkSender.SendEvent(NetworkEvent.ProtectTeamMateBonusRequest, new NestedMapData(_pendingBonuses));
        _pendingBonuses.Clear();
    }

    uint RecordDestroyedBlocks(FasterList<Block> blocks, int teamId)
    {
        uint totalCost = 0u;

        for (int i = 0; i < blocks.Count; i++)
        {
            Block block = blocks[i];
            uint cubeId = block.GetPersistentCubeData().cubeType.ID;
            // Each block adds its CPU rating to the total and 1 to its cube type's count under
            // teamId.
            totalCost += CostService.GetCpuRating(block.GetPersistentCubeData().cubeType);

            Dictionary<uint, uint> countsByCube;
            if (!_pendingBonuses.TryGetValue(teamId, out countsByCube))
            {
                countsByCube = new Dictionary<uint, uint>();
                _pendingBonuses.Add(teamId, countsByCube);
            }

            if (!countsByCube.ContainsKey(cubeId))
                countsByCube.Add(cubeId, 0u);

            countsByCube[cubeId]++;
        }

        return totalCost;
    }

    sealed class ProtectBonusRecord
    {
        int _teamId;
        DateTime _startTime;

        public int GetTeamId()
        {
            return _teamId;
        }

        public void SetTeamId(int teamId)
        {
            _teamId = teamId;
        }

        public DateTime GetStartTime()
        {
            return _startTime;
        }

        public void SetStartTime(DateTime startTime)
        {
            _startTime = startTime;
        }
    }
}
