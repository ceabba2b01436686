/*
 * On framework initialization, resets its counters, requests prestige data whose success handler
 * stores the kill requirement and prestige, and queues ReportStatsRoutine as a world-switch task.
 * SetValue fills the rank-to-requirement table that the routine reads. When the session is loaded,
 * the routine sorts that table by rank, finds the current rank's position, derives progress
 * fractions, sends them to Telemetry and yields once; otherwise it ends at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal sealed class StatsReporter : Svelto.Context.IWaitForFrameworkInitialization
{
    private int _currentKillRequirement;
    private int _currentPrestige;
    private Dictionary<int, uint> _prestigeRequirement;

    [Svelto.IoC.Inject]
    internal TargetingService SessionData { private get; set; }
    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory RequestFactory { private get; set; }
    [Svelto.IoC.Inject]
    internal PlatformInfo CoroutineRunner { private get; set; }
    [Svelto.IoC.Inject]
    internal LoadingScreenController Clock { private get; set; }

    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        _currentKillRequirement = 0;
        _currentPrestige = 0;

        _prestigeRequirement = new Dictionary<int, uint>();

        RetrivePrestigeService();
        var service = CoroutineRunner.GetWorldSwitchTasks();
        service.Add(ReportStatsRoutine());
    }

    private void RetrivePrestigeService()
    {
        var service = RequestFactory.Create<StatsRequest2>();

        service.UpdatePrestigeData();

        service.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<IntQuad>(
            x =>
            {
                // Y and Height of the answer feed the gate checked before tier telemetry.
                _currentKillRequirement = x.Y;
                _currentPrestige = x.Height;
            },
            x =>
            {
                ErrorReporter.Report(ObfuscatedStrings.GetString(1517134791), ObfuscatedStrings.GetString(1517135091), null, null);
                Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517134995));
            }));

        service.Execute();
    }

    public void SetValue(int rank, uint prestige)
    {
        _prestigeRequirement[rank] = prestige;
    }

    private IEnumerator ReportStatsRoutine()
    {
        if (SessionData.IsLoaded())
        {
            // The sorted copy lets IndexOfKey give the rank's ordinal position; the dictionary's
            // keys are unique, so Add never meets a duplicate.
            var sortedValues = new SortedList<int, uint>(new AscendingIntComparer());
            foreach (var currentPair in _prestigeRequirement)
                sortedValues.Add(currentPair.Key, currentPair.Value);

            int currentKey = SessionData.GetRank();

            // IndexOfKey returns -1 when the rank is absent, making nextPosition 0 and progress 0.
            int currentPosition = sortedValues.IndexOfKey(currentKey);
            int nextPosition = currentPosition + 1;
            // Example with ranks 1..5 and current rank 3: position 2, inverseProgress 1 - 2/4 =
            // 0.5, progress 3/5 = 0.6.
            float inverseProgress = 1.0f - ((float)currentPosition / (float)(_prestigeRequirement.Count - 1));
            float progress = (float)nextPosition / _prestigeRequirement.Count;

            // Example: progress 1/3 gives percent 33, remainder 3 and tenths 3, which is logged as
            // tier progress 3 with 7 and 3. Tenths is clamped to 1..10, so an absent rank still
            // reports 1.
            int progressPercent = Mathf.RoundToInt(progress * 100.0f);
            int percentRemainder = progressPercent % 10;
            int progressTenths = Mathf.RoundToInt(progress * 10.0f);

            progressTenths = Mathf.Clamp(progressTenths, 1, 10);
            percentRemainder = Mathf.Clamp(percentRemainder, 0, 10);

            uint currentValue;
            if (_prestigeRequirement.TryGetValue(currentKey, out currentValue))
            {
                // Whole minutes since the clock's start time, truncated by the int cast.
                int elapsedMinutes = (int)(DateTime.Now - Clock.GetStartTime()).TotalMinutes;
                Telemetry.LogRatio(PlatformInfo.GetGameMode().ToString(), (int)currentValue, elapsedMinutes);
            }

            // Tier telemetry needs a rank present in the table and a kill requirement below the
            // prestige.
            if (currentPosition >= 0 && _currentKillRequirement + 1 <= _currentPrestige)
            {
                Telemetry.LogTierProgress(_currentKillRequirement, progressTenths, 10 - percentRemainder, percentRemainder);
                Telemetry.LogIndexedValue(_currentKillRequirement + 1, nextPosition);
                Telemetry.LogIndexedPercent(_currentKillRequirement + 1, inverseProgress);
            }

            yield return null;
        }
    }

    private class AscendingIntComparer : IComparer<int>
    {
        int IComparer<int>.Compare(int x, int y)
        {
            return x - y;
        }
    };
}
