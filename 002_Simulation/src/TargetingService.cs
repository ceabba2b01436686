using System.Collections.Generic;
using Simulation.Hardware.Weapons;

public class TargetingService
{
    const int NoId = -1;

    int _localPlayerId = NoId;
    int _vehicleId = NoId;
    int _rank;
    int _buildId;
    readonly Dictionary<TargetType, Dictionary<int, int>> _teams = new Dictionary<TargetType, Dictionary<int, int>>();
    readonly Dictionary<TargetType, Dictionary<int, int>> _links = new Dictionary<TargetType, Dictionary<int, int>>();
    readonly Dictionary<TargetType, Dictionary<int, int>> _layers = new Dictionary<TargetType, Dictionary<int, int>>();
    readonly Dictionary<TargetType, HashSet<int>> _dead = new Dictionary<TargetType, HashSet<int>>();
    readonly HashSet<int> _protoniumCores = new HashSet<int>();

    static Dictionary<int, int> Table(Dictionary<TargetType, Dictionary<int, int>> tables, TargetType targetType)
    {
        Dictionary<int, int> table;
        if (!tables.TryGetValue(targetType, out table))
        {
            table = new Dictionary<int, int>();
            tables[targetType] = table;
        }
        return table;
    }

    public void aanh(int localPlayerId)
    {
        _localPlayerId = localPlayerId;
    }

    public bool aanf()
    {
        return _localPlayerId != NoId;
    }

    public int GetLocalPlayerId()
    {
        return _localPlayerId;
    }

    public int GetControlledMachineId()
    {
        int machineId;
        return Table(_links, TargetType.Player).TryGetValue(_localPlayerId, out machineId) ? machineId : _localPlayerId;
    }

    public int GetVehicleID()
    {
        return _vehicleId;
    }

    public int GetRank()
    {
        return _rank;
    }

    public bool IsLoaded()
    {
        return _localPlayerId != NoId && Table(_teams, TargetType.Player).ContainsKey(_localPlayerId);
    }

    public int aans()
    {
        return _buildId;
    }

    public void RegisterTeam(TargetType targetType, int id, int team)
    {
        Table(_teams, targetType)[id] = team;
    }

    public void RegisterTarget(TargetType targetType, int index, int id)
    {
        Table(_links, targetType)[index] = id;
        if (targetType == TargetType.Player && id == _localPlayerId)
        {
            _vehicleId = index;
        }
    }

    public void SetLayer(TargetType targetType, int id, int layer)
    {
        Table(_layers, targetType)[id] = layer;
    }

    public int GetLayer(TargetType targetType, int id)
    {
        int layer;
        return Table(_layers, targetType).TryGetValue(id, out layer) ? layer : 0;
    }

    public void SetDead(TargetType targetType, int id, bool dead)
    {
        HashSet<int> set;
        if (!_dead.TryGetValue(targetType, out set))
        {
            set = new HashSet<int>();
            _dead[targetType] = set;
        }
        if (dead)
            set.Add(id);
        else
            set.Remove(id);
    }

    public void SetProtoniumCore(int id)
    {
        _protoniumCores.Add(id);
    }

    public int GetTeam(TargetType targetType, int id)
    {
        int team;
        return Table(_teams, targetType).TryGetValue(id, out team) ? team : NoId;
    }

    int LocalTeam()
    {
        return GetTeam(TargetType.Player, _localPlayerId);
    }

    public List<int> aanr(TargetType targetType)
    {
        return new List<int>(Table(_teams, targetType).Keys);
    }

    public IList<int> aanu(TargetType targetType, int team)
    {
        List<int> ids = new List<int>();
        foreach (KeyValuePair<int, int> pair in Table(_teams, targetType))
        {
            if (pair.Value == team)
                ids.Add(pair.Key);
        }
        return ids;
    }

    public bool IsTargetType(TargetType targetType, int id)
    {
        return Table(_teams, targetType).ContainsKey(id);
    }

    public bool IsDead(TargetType targetType, int id)
    {
        HashSet<int> set;
        return _dead.TryGetValue(targetType, out set) && set.Contains(id);
    }

    public bool IsActive(TargetType targetType, int id)
    {
        return IsTargetType(targetType, id) && !IsDead(targetType, id);
    }

    public bool IsSelf(int id)
    {
        return id == _localPlayerId;
    }

    public bool IsMe(TargetType targetType, int id)
    {
        return targetType == TargetType.Player && id == _localPlayerId;
    }

    public bool IsAlly(TargetType targetType, int id)
    {
        int team = GetTeam(targetType, id);
        return team != NoId && team == LocalTeam();
    }

    public bool IsEnemy(TargetType targetType, int id)
    {
        int team = GetTeam(targetType, id);
        return team != NoId && team != LocalTeam();
    }

    public bool aanq(int team)
    {
        return team == LocalTeam();
    }

    public bool IsTeamRed(int team)
    {
        return team != LocalTeam();
    }

    public bool targetIdIsProtoniumCore(TargetType targetType, int id)
    {
        return targetType == TargetType.Player && _protoniumCores.Contains(id);
    }
}
