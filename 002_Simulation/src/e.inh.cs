/*
 * Holds per-instance state for a protect-team-mate bonus, reachable only through the explicit
 * IProtectTeamMateBonusComponent members. It has a settable attacked player id, a settable
 * timestamp, and a read-only nested dictionary of uint-to-uint maps keyed by int that callers fill
 * in place.
 */
using System;
using System.Collections.Generic;
using Simulation.SinglePlayer;

internal sealed class ProtectTeamMateBonus : IProtectTeamMateBonusComponent
{
    int _attackedPlayerId;

    DateTime _timestamp;

    Dictionary<int, Dictionary<uint, uint>> _cachedCubes = new Dictionary<int, Dictionary<uint, uint>>();

    int IProtectTeamMateBonusComponent.attackedPlayerId
    {
        get
        {
            return _attackedPlayerId;
        }
        set
        {
            _attackedPlayerId = value;
        }
    }

    DateTime IProtectTeamMateBonusComponent.timestamp
    {
        get
        {
            return _timestamp;
        }
        set
        {
            _timestamp = value;
        }
    }

    Dictionary<int, Dictionary<uint, uint>> IProtectTeamMateBonusComponent.cachedcubes
    {
        get
        {
            return _cachedCubes;
        }
    }

    /// <summary>
    /// The timestamp starts at construction time in UTC, so a new instance never reports
    /// DateTime.MinValue.
    /// </summary>
    public ProtectTeamMateBonus()
    {
        _timestamp = DateTime.UtcNow;
    }
}
