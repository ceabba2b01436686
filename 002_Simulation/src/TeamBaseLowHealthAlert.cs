/*
 * Plays a low-health voice alert once per team-base team. It listens to health-ratio updates and
 * reward-granted events after injection and drops both listeners on framework destruction. A
 * reward event for a team base sets the threshold. When a team base's health ratio falls to or
 * below that threshold, an ally or enemy voice line is queued, the base loops start, and the team
 * is marked so the alert does not repeat.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;

sealed class TeamBaseLowHealthAlert : IWaitForFrameworkDestruction, IInjectionListener
{
    /// <summary>
    /// Threshold compared with the health ratio. It is 0 until a team-base reward sets it, so
    /// before that only a ratio of 0 or below triggers the alert.
    /// </summary>
    private float timeCountAgainst;
    private TargetHealthTracker _healthTracker;
    private TeamBaseAudioPlayer _teamBaseAudioPlayer;
    private TargetingService _targetingService;
    private SoundEventQueue _soundEventQueue;
    private TutorialEventHub _tutorialEventHub;
    /// <summary>
    /// Teams already alerted. Entries are never removed, so each team is alerted at most once
    /// during this object's life.
    /// </summary>
    private HashSet<int> _usedFortressBar = new HashSet<int>();

    void IInjectionListener.OnDependenciesInjected()
    {
        HealthRegistry.AddHealthRatioListener(OnHealthUpdate);
        GameEvents.AddRewardGrantedListener(OnTargetDeadHandleTutorialBar);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        HealthRegistry.RemoveHealthRatioListener(OnHealthUpdate);
        GameEvents.RemoveRewardGrantedListener(OnTargetDeadHandleTutorialBar);
    }

    [Inject]
    public TargetHealthTracker HealthRegistry { private get { return _healthTracker; } set { _healthTracker = value; } }

    [Inject]
    public TeamBaseAudioPlayer VoService { private get { return _teamBaseAudioPlayer; } set { _teamBaseAudioPlayer = value; } }

    [Inject]
    public TargetingService TeamResolver { private get { return _targetingService; } set { _targetingService = value; } }

    [Inject]
    public SoundEventQueue AudioPlayer { private get { return _soundEventQueue; } set { _soundEventQueue = value; } }

    [Inject]
    public TutorialEventHub GameEvents { private get { return _tutorialEventHub; } set { _tutorialEventHub = value; } }

    public void SetLowHealthThreshold(float timeAgainst)
    {
        timeCountAgainst = timeAgainst;
    }

    void OnTargetDeadHandleTutorialBar(ShotRequest data)
    {
        if (data.target == TargetType.TeamBase)
        {
            // The threshold is taken from the event's tuning volume field.
            SetLowHealthThreshold(data.tuning.volume);
        }
    }

    void OnHealthUpdate(TargetType targetType, int id, int amount, float maxHealth)
    {
        if (targetType == TargetType.TeamBase)
        {
            // The alert key is the team, not the base ID, so several bases of one team share a
            // single alert.
            int aggregateBarrierID = TeamResolver.GetTeam(targetType, id);

            if (!_usedFortressBar.Contains(aggregateBarrierID))
            {
                // The ratio is read from the registry. Example: with a threshold of 0.25, a ratio
                // of 0.2 triggers the alert and a ratio of 0.3 does not.
                float percentRemaining = HealthRegistry.GetHealthRatio(targetType, id);

                if (percentRemaining <= timeCountAgainst)
                {
                    if (TeamResolver.IsAlly(targetType, id))
                    {
                        AudioPlayer.Enqueue(AudioFabricEvent.Name(AudioFabricGameEvents.TeamBaseLowHealthVOAlly));
                    }
                    else
                    {
                        AudioPlayer.Enqueue(AudioFabricEvent.Name(AudioFabricGameEvents.TeamBaseLowHealthVOEnemy));
                    }
                    VoService.StartTeamBaseLoops(id);
                    _usedFortressBar.Add(aggregateBarrierID);
                }
            }
        }
    }
}
