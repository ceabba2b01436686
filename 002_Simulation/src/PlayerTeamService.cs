/*
 * Derives the local player's team and platoon ids from the cached player data and answers lookups
 * over that data. Once injected, it requests the current player data and reads the local user's
 * entry by username in OnDataReplaced. SetDependencies and ClearDependencies replace or empty the
 * dictionary, then send it wrapped read-only through an IPlayerDataLoadedRequest.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Authentication;

/// <summary>
///     Keeps the local player's team and platoon and answers queries about the loaded player data.
/// </summary>
internal class PlayerTeamService : PlayerDataCache, IInjectionListener
{
    private int localPlatoonId;
    private uint localTeamId;
    private ConfigService _requestFactory;
    private readonly Dictionary<int, AiConfigInfo> aiConfigInfos = new Dictionary<int, AiConfigInfo>();

    [Inject]
    internal ConfigService RequestFactory
    {
        private get { return _requestFactory; }
        set { _requestFactory = value; }
    }

    public uint GetTeamId()
    {
        return localTeamId;
    }

    public int GetPlatoonId()
    {
        return localPlatoonId;
    }

    public virtual void OnDependenciesInjected()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517070897));

        // The answer is routed to OnDataReplaced, so the team and platoon ids stay at their
        // default of 0 until this request answers.
        RequestFactory.Create<IServiceRequest2>().SetAnswer(new ServiceAnswer<ReadOnlyDictionary<string, PlayerDataDependency>>(OnDataReplaced)).Execute();
    }

    #region Data accessing

    public string GetRobotName(string playerAlias)
    {
        return FindPlayerData(playerAlias).RobotName;
    }

    public void ClearDependencies()
    {
        // Empties the existing dictionary in place rather than replacing it, then publishes the
        // now empty set.
        playerDataByName.Clear();
        RequestFactory.Create<IPlayerDataLoadedRequest, ReadOnlyDictionary<string, PlayerDataDependency>>(new ReadOnlyDictionary<string, PlayerDataDependency>(playerDataByName)).Execute();
    }

    public void SetDependencies(Dictionary<string, PlayerDataDependency> loadedItems)
    {
        // Keeps a reference to the caller's dictionary rather than a copy, so later changes the
        // caller makes show up here.
        playerDataByName = loadedItems;
        RequestFactory.Create<IPlayerDataLoadedRequest, ReadOnlyDictionary<string, PlayerDataDependency>>(new ReadOnlyDictionary<string, PlayerDataDependency>(playerDataByName)).Execute();
    }

    public Dictionary<int, AiConfigInfo> GetAiConfigInfos()
    {
        return aiConfigInfos;
    }

    public HashSet<int> GetTeamIds()
    {
        HashSet<int> teamList = new HashSet<int>();
        foreach(var element in playerDataByName.Values)
        {
            // Each distinct TeamId appears once in the result, and an empty cache gives an empty
            // set.
            if(!teamList.Contains(element.TeamId))
            {
                teamList.Add(element.TeamId);
            }
        }

        return teamList;
    }
    #endregion

    #region Data fetching

    protected override void OnDataReplaced(ReadOnlyDictionary<string, PlayerDataDependency> loadedItems)
    {
        base.OnDataReplaced(loadedItems);

        // Only an initialized answer updates the local ids; the base call has already stored the
        // data either way.
        if(loadedItems.isInitialized)
        {
            var myTeamId = loadedItems[User.Instance().Username];

            // TeamId is cast to uint here, while GetTeamIds returns the same values as int.
            localTeamId = (uint)myTeamId.TeamId;
            localPlatoonId = myTeamId.PlatoonId;
        }
    }

    #endregion

    internal bool HasPlatoon(string otherPlayerName)
    {
        // A PlatoonId of 255 is treated as having no platoon.
        return FindPlayerData(otherPlayerName).PlatoonId != 255;
    }
}
