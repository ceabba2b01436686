/*
 * Builds and starts the loading routine that runs before the lobby. Two parallel batches of
 * service requests run one after the other, and then the lobby scene loads asynchronously.
 * CreateLoadTasks gives every request the caller's failure callback. It also hooks one
 * LoadingProgress to each batch's completion, so the screen's slider and text move forward.
 * StartLoading adds the scene load after those batches, gets a routine from TaskRunner, starts it
 * and returns it while it runs. ProgressUpdate is the shared helper that writes the slider value.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

sealed class ServiceLoadingFlow
{
    /// <summary>
    /// Scene name passed to SceneManager.LoadSceneAsync after both service batches finish. It is a
    /// mutable static, so assigning it before StartLoading changes which scene loads.
    /// </summary>
    public static string LOBBY_SCENE_NAME = "Lobby_Scene";

    /// <summary>
    /// Returns the two batches in a SerialTaskCollection, so every task in set 1 completes before
    /// any task in set 2 starts. Each data request gets a ServiceAnswer with no success callback
    /// and with preinstallError as its failure callback.
    /// </summary>
    public static SerialTaskCollection CreateLoadTasks(Action<ServiceBehaviour> preinstallError, bool isReconnect, GenericLoadingScreen loadingScreen)
    {
        // A single instance keeps the screen reference and serves the completion callbacks of both
        // batches.
        LoadingProgress progress = new LoadingProgress();
        progress.Screen = loadingScreen;

        // The screen may be null here. The text is then skipped, and the progress callbacks also
        // skip a null screen.
        if (loadingScreen != null)
        {
            loadingScreen.text = StringTableBase<StringTable>.Instance.GetString("progress_message_2a");
        }

        // RelationRegistrar builds the data requests. RequestRelationFactory builds the friend and
        // clan requests, which are added without a ServiceAnswer.
        IServiceRequestFactory factory = new RelationRegistrar();
        ServiceContainer relationFactory = new RequestRelationFactory();

        SerialTaskCollection allTasks = new SerialTaskCollection();

        //Parallel Task Set 1
        ParallelTaskCollection set1Tasks = new ParallelTaskCollection();

        set1Tasks.Add(factory.Create<CubeInfoRequest>()
                                .SetAnswer(new ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<EntryListRequest>()
                                .SetAnswer(new ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<uint, CachedEntry>>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<IStatsRequest>()
                                .SetAnswer(new ServiceAnswer<IntTriple>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<GetTotalPlayerStatsRequest>()
                                .SetAnswer(new ServiceAnswer<PlayerStatsData>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<ColorPaletteRequest>()
                                .SetAnswer(new ServiceAnswer<ColorPalette>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<RadiusRequest>()
                                .SetAnswer(new ServiceAnswer<TimedEventInfo>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<IGetMatchConfigRequest>()
            .SetAnswer(new ServiceAnswer<SpawnConfig>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<CubeRarityRequest>()
            .SetAnswer(new ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<GetFusionTowersRequest>()
            .SetAnswer(new ServiceAnswer<FusionTowersData>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<GetOverclockerLevelsRequest>()
                                .SetAnswer(new ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<uint, OverclockerLevelData>>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<GetOverclockerConfigRequest>()
                .SetAnswer(new ServiceAnswer<OverclockerConfig>(null, preinstallError)) as ITask);
        set1Tasks.Add(factory.Create<ICompletionTask>()
                .SetAnswer(new ServiceAnswer<System.Collections.Generic.IDictionary<int, WeaponStatsData>>(null, preinstallError)) as ITask);
        set1Tasks.Add(((IServiceRequestFactory)relationFactory).Create<FriendListRequest2>() as ITask);
        set1Tasks.Add((ITask)((IServiceRequestFactory)relationFactory).Create<YourClanRequest>());
        allTasks.Add(set1Tasks);
        // Runs once every set 1 request has finished. It moves the slider to 0.33 and switches the
        // text to progress_message_2.
        set1Tasks.onComplete += progress.OnServicesLoaded;

        //Parallel Task Set 2
        ParallelTaskCollection set2Tasks = new ParallelTaskCollection();

        set2Tasks.Add(factory.Create<IGetMapDataRequest>()
            .SetAnswer(new ServiceAnswer<System.Collections.Generic.Dictionary<uint, uint>>(null, preinstallError)) as ITask);

        set2Tasks.Add(factory.Create<GetFlagBadgeRequirement>()
                .SetAnswer(new ServiceAnswer<System.Collections.Generic.IDictionary<uint, uint>>(null, preinstallError)) as ITask);
        set2Tasks.Add(factory.Create<GetCheckSum>()
                .SetAnswer(new ServiceAnswer<long>(null, preinstallError)) as ITask);
        set2Tasks.Add(factory.Create<PremiumStatusRequest>()
                .SetAnswer(new ServiceAnswer<TimedLock>(null, preinstallError)) as ITask);
        allTasks.Add(set2Tasks);
        // Runs after set 2 and moves the slider to 0.66. The last step to 1 is made in
        // StartLoading when the whole serial collection completes.
        set2Tasks.onComplete += progress.OnAllLoaded;

        return allTasks;
    }

    /// <summary>
    /// Returns a routine that is already running. loadingScreen must be non-null here, because its
    /// slider is read directly and LoadLobby sets its text.
    /// </summary>
    public static ITaskRoutine StartLoading(bool isReconnect, GenericLoadingScreen loadingScreen)
    {
        GenericLoadingScreen loading = loadingScreen;
        Utility.Console.Log("Starting Pre-Install...");

        try
        {
            ITaskRoutine enumeratorTask = null;
            // Failure callback shared by every request. It logs and then throws with the service's
            // error body, which happens while that task runs and not while this method builds the
            // routine.
            Action<ServiceBehaviour> preinstallError = (s) =>
                                                         {
                                                             Utility.Console.LogError("pre-install error encountered: ", true);
                                                             throw new Exception(s.errorBody);
                                                         };

            if (loading.slider != null)
            {
                loading.slider.gameObject.SetActive(true);
            }

            // The nesting works like this: parallelTasks holds emailTasks, and emailTasks runs
            // networkTasks (the service batches) and then LoadLobby, in that order.
            ParallelTaskCollection parallelTasks = new ParallelTaskCollection();
            ParallelTaskCollection networkTasks = new ParallelTaskCollection();
            SerialTaskCollection emailTasks = new SerialTaskCollection();


            var tasks = CreateLoadTasks(preinstallError, isReconnect, loading);

            // The slider goes 0 at start, 0.33 after set 1, 0.66 after set 2 and 1 when both sets
            // are done. The scene load starts after that.
            ProgressUpdate(loading, 0f);
            tasks.onComplete += () =>
            {
                ProgressUpdate(loading, 1f);
            };
            networkTasks.Add(tasks);

            emailTasks.Add(networkTasks);
            emailTasks.Add(LoadLobby(loading));

            parallelTasks.Add(emailTasks);
            enumeratorTask = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumerator(parallelTasks);

            enumeratorTask.Start(null, null);
            return enumeratorTask;
        }
        catch (Exception ex)
        {
            // Wraps any exception raised while building or starting the routine and keeps it as
            // the inner exception.
            throw new Exception("Pre-Install Network Error Encountered", ex);
        }
    }

    /// <summary>
    /// Does nothing when either the screen or its slider is null. ForceUpdate makes the slider show
    /// the new value at once.
    /// </summary>
    static void ProgressUpdate(GenericLoadingScreen loading, float value)
    {
        if (loading != null && loading.slider != null)
        {
            loading.slider.value = value;
            loading.slider.ForceUpdate();
        }
    }

    /// <summary>
    /// Runs after the service batches. Yielding the AsyncOperation keeps this task unfinished until
    /// the scene has loaded.
    /// </summary>
    static System.Collections.IEnumerator LoadLobby(GenericLoadingScreen loadingScreen)
    {
        //Load Level
        GenericLoadingScreen loading = loadingScreen;

        loading.text = StringTableBase<StringTable>.Instance.GetString("progress_message_3");

        var loadScene = SceneManager.LoadSceneAsync(LOBBY_SCENE_NAME);

        yield return loadScene;
    }

    /// <summary>
    /// Turns batch completion events into a slider value and a text change. When Screen is null,
    /// the text is skipped and ProgressUpdate returns early.
    /// </summary>
    sealed class LoadingProgress
    {
        internal GenericLoadingScreen Screen;

        internal void OnServicesLoaded()
        {
            ProgressUpdate(Screen, 0.33f);
            if (Screen != null)
                Screen.text = StringTableBase<StringTable>.Instance.GetString("progress_message_2");
        }

        internal void OnAllLoaded()
        {
            ProgressUpdate(Screen, 0.66f);
            if (Screen != null)
                Screen.text = StringTableBase<StringTable>.Instance.GetString("progress_message_2b");
        }
    }
}
