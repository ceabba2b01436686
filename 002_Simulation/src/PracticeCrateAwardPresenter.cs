/*
 * Counts non-player kills in practice mode against crate thresholds fetched from a service, drives
 * a progress bar view, and keeps a per-user best kill streak. Initialize stores the view and sends
 * the request; the answer builds the ranges, shows the bar, loads the saved best streak and only
 * then subscribes to kill events, so handlers never index an empty range list. Framework
 * destruction removes both subscriptions. Crossing a range end starts a coroutine that advances to
 * the next range and updates crate icons and labels.
 */
using System.Collections;
using System.Collections.Generic;
using Loot;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PracticeCrateAwardPresenter : IWaitForFrameworkDestruction
{
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        KillEvents.RemoveOnPairLinked(OnKillCounted);
        KillEvents.RemoveOnIdUpdated(OnVersusServiceStopped);
    }

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }
    [Inject]
    internal MachineEventRelay KillEvents { private get; set; }
    [Inject]
    internal TargetingService TargetTracker { private get; set; }

    List<CrateRange> weaponPickupThresholds = new List<CrateRange>();
    int currentKillCount;
    int nextThresholdIndex;
    PracticeCrateAwardBarView barView;
    int currentKillStreak;
    UserScopedIntSetting bestKillStreakManager;

    public void Initialize(PracticeCrateAwardBarView view)
    {
        barView = view;
        ConfigureAwards();
    }

    void AddToMessageReceivedCallback()
    {
        KillEvents.AddOnPairLinked(OnKillCounted);
        KillEvents.AddOnIdUpdated(OnVersusServiceStopped);
    }

    void ConfigureAwards()
    {
        CrateThresholdsRequest serviceRequest = RequestFactory.Create<CrateThresholdsRequest>();
        serviceRequest.SetAnswer(new ServiceAnswer<IndexHolder>(OnGetAwardEngagementConfig, OnErrorAnswer));
        serviceRequest.Execute();
    }

    void OnErrorAnswer(ServiceBehaviour serviceBehaviour)
    {
        ErrorReporter2.ShowError(serviceBehaviour);
    }

    void OnGetAwardEngagementConfig(IndexHolder result)
    {
        int[] thresholds = result.indices;
        // Builds one more range than there are thresholds. With thresholds [5, 12] the ranges are
        // 0 to 5 with categories cast from -1 and 0, 5 to 12 with 0 and 1, and 12 to int.MaxValue
        // with 1 and -1.
        for (int i = 0; i < thresholds.Length + 1; i++)
        {
            CrateRange killCountThreshold = new CrateRange();
            int lowerBound;
            if (i == 0)
            {
                lowerBound = 0;
            }
            else
            {
                lowerBound = thresholds[i - 1];
            }
            killCountThreshold.Start = lowerBound;
            int upperBound;
            if (i == thresholds.Length)
            {
                upperBound = int.MaxValue;
            }
            else
            {
                upperBound = thresholds[i];
            }
            killCountThreshold.End = upperBound;
            killCountThreshold.StartCategory = (CrateCategory)(i - 1);
            int rightCategory;
            if (i == thresholds.Length)
            {
                rightCategory = -1;
            }
            else
            {
                rightCategory = i;
            }
            killCountThreshold.EndCategory = (CrateCategory)rightCategory;
            weaponPickupThresholds.Add(killCountThreshold);
        }
        barView.Show();
        // Requires at least one threshold; an empty array throws here.
        barView.UpdateKillsValues(currentKillCount, thresholds[0]);
        barView.UpdateBar(0f);
        bestKillStreakManager = new UserScopedIntSetting();
        bestKillStreakManager.Load();
        barView.UpdateHighScore(bestKillStreakManager.GetValue());
        AddToMessageReceivedCallback();
    }
    
    public void OnKillCounted(int killedID, int killerID)
    {
        // Only kills whose victim is not a player count toward both the crate progress and the
        // streak.
        if (!TargetTracker.IsTargetType(TargetType.Player, killedID))
        {
            currentKillCount++;
            UpdateUI();
            // In the last range End is int.MaxValue, so no further animation starts.
            if (currentKillCount >= weaponPickupThresholds[nextThresholdIndex].End)
            {
                TaskRunner.Instance.Run(RunCrateAnimation);
            }
            currentKillStreak++;
            // The best streak is saved as soon as it is exceeded, not at the end of the session.
            if (currentKillStreak > bestKillStreakManager.GetValue())
            {
                bestKillStreakManager.SetValue(currentKillStreak);
                bestKillStreakManager.Save();
                barView.UpdateHighScore(currentKillStreak);
            }
        }
    }

    public IEnumerator RunCrateAnimation()
    {
        // The index moves before the delays so the icons, labels and later bar updates all refer
        // to the next range.
        nextThresholdIndex++;
        float timer = 0.5f;
        // Waits 0.5 seconds of frame time before the icons change, then 2.25 seconds more before
        // the bar and labels refresh.
        while ((timer -= Time.deltaTime) >= 0f)
        {
            yield return null;
        }
        barView.UpdateCrateIcons(weaponPickupThresholds[nextThresholdIndex].StartCategory, weaponPickupThresholds[nextThresholdIndex].EndCategory);
        timer = 2.25f;
        while ((timer -= Time.deltaTime) >= 0f)
        {
            yield return null;
        }
        UpdateUI();
        barView.UpdateCrateLabels(weaponPickupThresholds[nextThresholdIndex].StartCategory, weaponPickupThresholds[nextThresholdIndex].EndCategory);
    }

    void UpdateUI()
    {
        // Progress is kills into the current range divided by its Length(); with Start 5 and 8
        // kills, killsInRange is 3. The open-ended last range shows a full bar.
        int upperBound = weaponPickupThresholds[nextThresholdIndex].End;
        barView.UpdateKillsValues(currentKillCount, upperBound);
        float progress = 1f;
        if (upperBound != int.MaxValue)
        {
            int killsInRange = currentKillCount - weaponPickupThresholds[nextThresholdIndex].Start;
            int rangeLength = weaponPickupThresholds[nextThresholdIndex].Length();
            progress = (float)killsInRange / (float)rangeLength;
        }
        barView.UpdateBar(progress);
    }

    void OnVersusServiceStopped(int roomID)
    {
        // The streak resets only when the reported id belongs to a player.
        if (TargetTracker.IsTargetType(TargetType.Player, roomID))
        {
            currentKillStreak = 0;
        }
    }
}
