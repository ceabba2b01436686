/*
 * Startup coroutines that build service requests, wrap each one in a TaskService and yield
 * enumerators to the runner that drives them. LoadGameData fetches four data sets, and a reload
 * flag forces fresh data. LoadLanguage writes server-supplied string overrides into Localization.
 * CheckBrawlVersion fetches the brawl parameters twice, the second time after clearing the cache,
 * and compares the version numbers. Both loaders hide their loading screen with the same key they
 * used to show it.
 */
using System.Collections;
using System.Collections.Generic;
using Services.Web;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal static class BrawlLoaders
{
    public static IEnumerator LoadGameData(bool reload, LoadingIndicator host)
    {
        host.ShowLoadingScreen(ObfuscatedStrings.GetString(1517058830), false);
        ComponentRelations container = new ComponentRelations();
        CubeInfoRequest cubeTypeRequest = container.Create<CubeInfoRequest>();
        ICompletionTask weaponStatsRequest = container.Create<ICompletionTask>();
        IRequestCompletion settingsRequest = container.Create<IRequestCompletion>();
        AutoRegenSettingsRequest autoRegenRequest = container.Create<AutoRegenSettingsRequest>();
        // The first load may be served from cache, and clearing every request forces all four sets
        // to be fetched again.
        if (reload)
        {
            cubeTypeRequest.ClearCache();
            weaponStatsRequest.ClearCache();
            settingsRequest.ClearCache();
            autoRegenRequest.ClearCache();
        }
        TaskService<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>> cubeTypesTask = new TaskService<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(cubeTypeRequest);
        TaskService<IDictionary<int, WeaponStatsData>> weaponStatsTask = new TaskService<IDictionary<int, WeaponStatsData>>(weaponStatsRequest);
        TaskService<PowerCurve> settingsTask = new TaskService<PowerCurve>(settingsRequest);
        TaskService<AutoRegenHealthSettingsData> autoRegenTask = new TaskService<AutoRegenHealthSettingsData>(autoRegenRequest);

        // The four sequences are yielded together in one array rather than one by one.
        yield return new IEnumerator[]
        {
            new TaskSequence(cubeTypesTask, null, null).GetEnumerator(),
            new TaskSequence(weaponStatsTask, null, null).GetEnumerator(),
            new TaskSequence(settingsTask, null, null).GetEnumerator(),
            new TaskSequence(autoRegenTask, null, null).GetEnumerator()
        };

        // The yielded flag is false if any one of the four tasks failed. The loading screen is
        // hidden afterwards either way.
        yield return cubeTypesTask.succeeded && weaponStatsTask.succeeded && settingsTask.succeeded && autoRegenTask.succeeded;

        host.HideLoadingScreen(ObfuscatedStrings.GetString(1517058830));
    }

    public static IEnumerator LoadLanguage(IServiceRequestFactory requestFactory, LoadingIndicator host)
    {
        host.ShowLoadingScreen(ObfuscatedStrings.GetString(1517058904), false);
        IBrawlLanguageRequest languageRequest = requestFactory.Create<IBrawlLanguageRequest>();
        // The cache is always cleared, so the strings are fetched for whatever
        // Localization.language holds now.
        languageRequest.ClearCache();
        languageRequest.Inject(Localization.language);
        TaskService<BrawlOverrideLanguageStrings> stringsTask = new TaskService<BrawlOverrideLanguageStrings>(languageRequest);

        yield return new TaskSequence(stringsTask, null, null).GetEnumerator();

        // On failure, the existing localization strings are left as they are.
        if (stringsTask.succeeded)
        {
            BrawlOverrideLanguageStrings strings = stringsTask.result;

            Utility.Console.Log(ObfuscatedStrings.GetString(1517058883));
            foreach (KeyValuePair<string, string> entry in strings.LanguageStrings)
            {
                Utility.Console.Log(entry.Key + ObfuscatedStrings.GetString(1517058836) + entry.Value);
                // Each entry overwrites the local value for its key, and the entry is logged
                // first.
                Localization.Set(entry.Key, entry.Value);
            }
        }
        host.HideLoadingScreen(ObfuscatedStrings.GetString(1517058904));
    }

    /// <summary>
    /// Check with the server that we are compatible. If the version has changed then the server will have upgraded and
    /// we need to restart the game.
    /// </summary>
    public static IEnumerator CheckBrawlVersion(IServiceRequestFactory serviceFactory)
    {
        TaskService<GetBrawlRequestResult> initialTask = new TaskService<GetBrawlRequestResult>(serviceFactory.Create<BrawlRequest>());
        // This first request has no cache clear, so it may return a stored result.
        yield return initialTask;

        if (!initialTask.succeeded)
        {
            // If the first request fails, the coroutine ends without yielding a
            // VersionCheckResult.
            yield break;
        }

        BrawlRequest versionRequest = serviceFactory.Create<BrawlRequest>();
        versionRequest.ClearCache();
        TaskService<GetBrawlRequestResult> comparisonTask = new TaskService<GetBrawlRequestResult>(versionRequest);
        yield return comparisonTask;

        VersionCheckResult result = new VersionCheckResult();
        result.behaviour = comparisonTask.behaviour;
        // If the second request fails, versionChanged is false, and the caller can read the
        // outcome from behaviour.
        result.versionChanged = comparisonTask.succeeded && initialTask.result.BrawlParameters.VersionNumber != comparisonTask.result.BrawlParameters.VersionNumber;
        yield return result;
    }

    /// <summary>
    /// Yielded as the last value of CheckBrawlVersion, and only when the first request succeeded.
    /// </summary>
    internal sealed class VersionCheckResult
    {
        public bool versionChanged;
        public ServiceBehaviour behaviour;
    }
}
