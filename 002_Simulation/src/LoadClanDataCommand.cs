/*
 * Command that loads clan, avatar and player data through a chain of asynchronous service requests
 * and then starts a practice-mode session. Inject stores the lobby options, and Execute resets
 * session state and a timer. Each answer callback then starts the next request: clan info first,
 * then the avatar toggle, then player dependencies. The last callback caches the dependencies,
 * gives every other player a random preset avatar, sends that map to a preset-avatar request and
 * runs a coroutine that prepares and raises the session. Inject must run before Execute, because
 * the coroutine reads _data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SocialServiceLayer;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Random = System.Random;

internal sealed class LoadClanDataCommand : ICommand, 
    IInjectableCommand<LobbyRoomOptions>
{
    public LoadClanDataCommand()
    {
    }

    /// <summary>
    /// Keeps the options for the final game-mode step and returns this, so the call can be chained
    /// straight into Execute.
    /// </summary>
    public ICommand Inject(LobbyRoomOptions model)
    {
        _data = model;
        return this;
    }

    public void Execute()
    {
        // Both resets happen before any request goes out, so the answers arrive into cleared
        // state.
        SessionReset.Reset();
        LocalStateReset.ResetTimer();

        ((IServiceRequestFactory)RequestFactory).Create<IClanInfoRequest>()
            .SetAnswer(new ServiceAnswer<ReadOnlyDictionary<string, ClanInfo>>(OnClansLoaded))
            .Execute();
    }

    /// <summary>
    /// The lambda captures clans so that the clan dictionary travels through the avatar answer into
    /// OnRequestSuccess.
    /// </summary>
    private void OnClansLoaded(ReadOnlyDictionary<string, ClanInfo> clans)
    {            
        ServiceRequests.Create<AvatarServiceRequest>().SetAnswer(new ServiceAnswer<FeatureToggle>(
            delegate(FeatureToggle avatar)
            {
                OnAvatarLoaded(avatar, clans);
            }))
            .Execute();
    }

    private void OnAvatarLoaded(FeatureToggle avatar, ReadOnlyDictionary<string, ClanInfo> clans)
    {
        ((IServiceRequestFactory)RequestFactory).Create<IServiceRequest2>().SetAnswer(
            new ServiceAnswer<ReadOnlyDictionary<string, PlayerDataDependency>>(
            delegate(ReadOnlyDictionary<string, PlayerDataDependency> dictionary)
            {
                OnRequestSuccess(dictionary, avatar, clans);
            }))
            .Execute();
    }

    private void OnRequestSuccess(ReadOnlyDictionary<string, PlayerDataDependency> dictionary, FeatureToggle avatar, ReadOnlyDictionary<string, ClanInfo> clanDictionary)
    {
        // The copy uses a case-insensitive comparer, so lookups ignore letter case; two usernames
        // differing only by case would make this constructor throw.
        PlayerDataCache.SetDependencies(new Dictionary<string, PlayerDataDependency>(dictionary, StringComparer.OrdinalIgnoreCase));

        // The local player keeps the toggle exactly as the service returned it, and is skipped in
        // the loop below.
        var playerAvatarInfoDependencies = new Dictionary<string, FeatureToggle> { { Authentication.User.Instance().Username, avatar } };

        var indices = new List<int>();

        // Builds the pool of preset indices: every index from 0 to AvatarCount-1 when the toggle
        // is enabled, otherwise all of them except Priority. Example: 5 avatars, disabled,
        // Priority 2 gives the pool 0,1,3,4.
        for (int i = 0; i < PresetAvatarMap.AvatarCount; ++i)
        {
            if (avatar.Enabled)
                indices.Add(i);
            else if (avatar.Priority != i)
                indices.Add(i);
        }

        var length = indices.Count;
        // The seed is the current millisecond, 0 to 999, so two runs in the same millisecond draw
        // the same sequence.
        var random = new Random(System.DateTime.UtcNow.Millisecond);

        foreach (var key in dictionary)
        {
            string username = key.Key;

            if (username != Authentication.User.Instance().Username)
            {
                // Partial Fisher–Yates draw: pick from the first length slots, swap the pick to
                // the end of that range and shrink it, so no index repeats until the pool is
                // spent. Example: pool 0,1,3,4 with length 4 and slot 1 picked gives avatar 1, and
                // the pool becomes 0,4,3,1 with length 3.
                int indexOfIndices = random.Next(0, length);

                // Other players get a toggle built with false and the drawn preset index.
                var resolvedAvatar = new FeatureToggle(false, indices[indexOfIndices]);

                playerAvatarInfoDependencies.Add(username, resolvedAvatar);

                int previous = indices[length - 1];
                indices[length - 1] = indices[indexOfIndices];
                indices[indexOfIndices] = previous;

                length--;
                //when all random are generated it uses the full pool of data to get new sequences
                if (length == 0)
                {
                    length = indices.Count;
                }
            }
        }

        // The map holds the local player plus one entry for each other username in the
        // dependencies.
        var myDictionary = new ReadOnlyDictionary<string, FeatureToggle>(playerAvatarInfoDependencies);

        //Opponent Avatar refresh Request
        var resolveAllAssetServiceRequestWithData = ((IServiceRequestFactory)RequestFactory).Create<IPresetAvatarRequest>();
        // No answer is set on this request; the map is only injected before it is executed.
        resolveAllAssetServiceRequestWithData.Inject(myDictionary);
        resolveAllAssetServiceRequestWithData.Execute();

        // A practice-mode result stamped with the current UTC time, bundled with the loaded data
        // below.
        var data = new PlayerDataResult
            (ObfuscatedStrings.GetString(1517046069), 0, string.Empty,
                GameModeType.PraticeMode, System.DateTime.UtcNow, null);

        var model = new SessionDataBundle(dictionary, data, myDictionary, clanDictionary);
        // The remaining steps run as a coroutine because they must wait for session preparation.
        TaskRunner.Instance.Run(PreparePostTask(model));
    }

    private IEnumerator PreparePostTask(SessionDataBundle model)
    {
        // The bundle is raised and the game mode is set only after preparation yields back, so
        // listeners see a prepared session.
        yield return TaskRunnerService.PrepareSession(model);

        PlayerDataService.Raise(model);

        GameModeService.SetGameMode(GameModeType.PraticeMode, _data.GetName());
    }

    private LobbyRoomOptions _data;

    /// <summary>
    /// Every dependency is set by the IoC container through a public setter, and the getters stay
    /// private to this command.
    /// </summary>
    [Inject]
    public ConfigService RequestFactory { private get; set; }

    [Inject]
    public EventRelay PlayerDataService { private get; set; }

    [Inject]
    public PlatformInfo GameModeService { private get; set; }

    [Inject]
    public IServiceRequestFactory ServiceRequests { private get; set; }

    [Inject]
    public SessionData SessionReset { private get; set; }

    [Inject]
    public PlayerTeamService PlayerDataCache { private get; set; }

    [Inject]
    public FrameTimer LocalStateReset { private get; set; }

    [Inject]    
    public SessionTaskRunner TaskRunnerService
    {
        private get; set;
    }
}
