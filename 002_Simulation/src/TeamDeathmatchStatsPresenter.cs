/*
 * Feeds a team deathmatch stats view. It holds the kill limit until a view is attached, registers
 * with the stats registry when a view arrives, and unregisters on framework destruction. Team
 * scores are forwarded to the view.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class TeamDeathmatchStatsPresenter : IWaitForFrameworkDestruction, IInjectionListener, IStatsListener
{
    TeamDeathmatchStatsView _teamDeathmatchStatsView;
    /// <summary>
    /// -1 means no limit has arrived yet. SetStatsView pushes only values above -1, so the limit
    /// reaches the view whether ApplyKillLimit or SetStatsView comes first.
    /// </summary>
    Int32 _killLimit = -1;
    uint _localId;

    [Inject]
    public EventRegistry StatsProvider { private get; set; }

    [Inject]
    public PlayerTeamService PlayerIdentity { private get; set; }

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    public StatsRegistry ViewRegistry { private get; set; }

    public TeamDeathmatchStatsPresenter()
    {
    }

    public void OnDependenciesInjected()
    {
        // The local team id is read once, right after injection.
        _localId = PlayerIdentity.GetTeamId();
    }

    public void OnFrameworkDestroyed()
    {
        ViewRegistry.Unregister(this);
    }
    
    /// <summary>
    /// Only the DESTROYED layer has an effect: it hides the view, which must already be set.
    /// </summary>
    public void SetStyle(ScreenLayer toSet)
    {
        ScreenLayer type = toSet;
        if (type != ScreenLayer.DESTROYED)
            return;
        _teamDeathmatchStatsView.Hide ();
    }

    public void ApplyKillLimit(int limit)
    {
        _killLimit = limit;
        if (_teamDeathmatchStatsView != null)
            _teamDeathmatchStatsView.SetKillLimit(_killLimit);
    }

    public void SetStatsView(TeamDeathmatchStatsView statsView)
    {
        _teamDeathmatchStatsView = statsView;
        if (_killLimit > -1)
            _teamDeathmatchStatsView.SetKillLimit(_killLimit);
        ViewRegistry.Register(this);
    }

    /// <summary>
    /// Teams with a score of 0 or less are skipped. Each other team is reported with a flag that
    /// tells whether its key equals the local team id. Example: with local team 1 and scores {0:3,
    /// 1:0}, only team 0 is sent, flagged false.
    /// </summary>
    public void UpdateTeamStats(IDictionary<int, int> teamScores, bool nextTeamWins)
    {
        IEnumerator<KeyValuePair<int, int>> scoreEnumerator = teamScores.GetEnumerator ();
        while(scoreEnumerator.MoveNext())
            if (scoreEnumerator.Current.Value > 0)
                _teamDeathmatchStatsView.UpdateStats (scoreEnumerator.Current.Key == _localId,
                    scoreEnumerator.Current.Value);
            
        if (nextTeamWins)
            _teamDeathmatchStatsView.SetNextTeamWins();
    }
}
