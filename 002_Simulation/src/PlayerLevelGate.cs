/*
 * After framework initialization, requests the player level at which a game mode unlocks, and
 * compares the first value of the player's current level pair against it.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class PlayerLevelGate : IWaitForFrameworkInitialization
{
    /// <summary>
    /// Starts at uint.MaxValue so the mode counts as locked until the service answers.
    /// </summary>
    uint unlockLevel = uint.MaxValue;

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        IServiceRequest request = RequestFactory.Create<PlayerLevelRequest>().SetAnswer(new ServiceAnswer<uint[]>(OnGetEngagementRules, OnRequestError));
        request.Execute();
    }
    [Inject] public IServiceRequestFactory RequestFactory { private get; set; }
    [Inject] public PlayerProgressSource PlayerProgress { private get; set; }

    public bool IsLevelUnlocked()
    {
        UintPair currentPlayerLevelInfo = PlayerProgress.GetCurrentPlayerLevelInfo();
        return currentPlayerLevelInfo.First >= unlockLevel;
    }

    public GameModeAvailabilityState GetAvailability()
    {
        UintPair currentPlayerLevelInfo = PlayerProgress.GetCurrentPlayerLevelInfo();
        if (currentPlayerLevelInfo.First < unlockLevel)
        {
            return GameModeAvailabilityState.PlayerLevelTooLow;
        }
        return GameModeAvailabilityState.Enabled;
    }

    void OnGetEngagementRules(uint[] data)
    {
        // Only the first element is used; an empty array throws IndexOutOfRangeException.
        unlockLevel = data[0];
    }

    /// <summary>
    /// On error the unlock level keeps its previous value, which before any answer is
    /// uint.MaxValue.
    /// </summary>
    public void OnRequestError(ServiceBehaviour behaviour)
    {
        ErrorReporter.LogWarning(behaviour.errorBody, null, null, null);
        Utility.Console.LogError(behaviour.errorBody, true);
    }
}
