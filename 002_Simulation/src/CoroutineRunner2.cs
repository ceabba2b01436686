/*
 * Runs enumerator tasks once per Unity frame from one static loop started on a hidden,
 * scene-persistent GameObject, so every instance shares the same task list, queue and flags.
 * Producers enqueue into a thread-safe queue. Each frame the loop moves queued tasks into the
 * list, advances each one, and removes it when it finishes or throws. A task whose current value
 * is a Unity YieldInstruction or AsyncOperation leaves the list, waits on a second
 * RunnerBehaviour, and is queued again afterwards. StopAllCoroutines sets flags that make the loop
 * drop everything on its next pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Tasks;
using Svelto.Tasks.Internal;
using UnityEngine;

internal sealed class CoroutineRunner2 : IRunner
{
    static readonly FasterList<PausableTask> coroutines;
    static readonly ThreadSafeQueue<PausableTask> newTasks;
    //internal unity behaviour attached to this object to manage coroutines
    static readonly RunnerBehaviour unityRunner;
    
    //Helper object
    static readonly GameObject runnerGO;
   
    static bool _stopping;
    
    static bool _cleared;
    
    static bool     _runningOutsideUnity;

    static CoroutineRunner2()
    {
        newTasks = new ThreadSafeQueue<PausableTask>();
        coroutines = new FasterList<PausableTask>(3);

        runnerGO = new GameObject("Svelto.Tasks.Runner");
        RunnerBehaviour mainRunner = runnerGO.AddComponent<RunnerBehaviour>();
        // A second component runs only the Unity waits, so StopAllCoroutines can cancel them
        // without stopping the main loop, which runs on mainRunner.
        unityRunner = runnerGO.AddComponent<RunnerBehaviour>();
        
        mainRunner.StartCoroutine(CreateRunnerLoop());

        UnityEngine.Object.DontDestroyOnLoad(runnerGO);
    }

    public bool paused
    {
        // While this is true the loop only yields each frame and advances nothing.
        get { return _runningOutsideUnity; }
        set { _runningOutsideUnity = value; }
    }

    public bool stopped
    {
        get { return _stopping; }
    }

    public int numberOfRunningTasks
    {
        get { return coroutines.Count; }
    }
    
    public void StopAllCoroutines()
    {
        _stopping = true;
        _runningOutsideUnity = false;
        
        unityRunner.StopAllCoroutines();

        newTasks.Clear();
        
        _cleared = true;
    }

    public void StartCoroutineThreadSafe(PausableTask task)
    {
        if (task == null) return;
        // Setting the paused flag false here, and in StartCoroutine, resumes a paused runner
        // whenever a task is started.
        _runningOutsideUnity = false;

        newTasks.Enqueue(task);
    }

    public void StartCoroutine(PausableTask task)
    {
        _runningOutsideUnity = false;
        
        QueueTaskThreadSafe(task);
    }

    static void QueueTaskThreadSafe(PausableTask task)
    {
        // Unless a stop is in progress, the task is advanced once on the caller's thread and
        // dropped if that first step already finishes it; during a stop it is queued without being
        // advanced.
        if (task == null || _stopping == false && task.MoveNext() == false) return;
        newTasks.Enqueue(task);
    }

    protected static IEnumerator CreateRunnerLoop()
    {
        ThreadSafeQueue<PausableTask> newTasksThreadSafe = newTasks;
        FasterList<PausableTask> coroutinesThreadUnsafe = coroutines;
        
        while (true)
        {
            if (_runningOutsideUnity)
            {
                yield return null;
                continue;
            }

            //newTasksThreadSafe is designed for multiple concurrent producers and a single consumer
            if (newTasksThreadSafe.Count > 0 && _cleared == false)
                newTasksThreadSafe.DequeueAll(coroutinesThreadUnsafe);

            // After a stop the list is emptied, while tasks queued since the stop stay in the
            // queue; with the list empty, the check below clears both flags in the same pass.
            if (_cleared)
                coroutinesThreadUnsafe.Clear();

            for (int i = 0; i < coroutinesThreadUnsafe.Count; i++)
            {
                PausableTask continuation = coroutines[i];

                try
                {
                    var current = continuation.Current;

                    PausableTask task = null;

                    var pausableTask = current as YieldWrapper;

                    // A YieldWrapper's wrapped value is waited on without holding the task back:
                    // task stays null, so the wait does not requeue it and the task keeps being
                    // advanced each frame.
                    if (pausableTask != null)
                        current = pausableTask.aiyn;
                    else                        
                        task = continuation;
                       
                    if (current is YieldInstruction || current is AsyncOperation)
                    {
                        unityRunner.StartCoroutine(WaitForUnityYielding(current, task));
                        
                        if (task != null)
                        {
                            // The task resumes when WaitForUnityYielding queues it again; the i--
                            // makes the loop check slot i again after the removal.
                            coroutinesThreadUnsafe.UnorderredRemoveAt(i--);
                            
                            continue;
                        }
                    }

                    bool moveNext = continuation.MoveNext();
                    
                    //The continuation may still be valid. Only stopped continuations can be discarded from the runner
                    if (moveNext == false)
                    {
                        (continuation as IDisposable)?.Dispose();

                        coroutinesThreadUnsafe.UnorderredRemoveAt(i--);
                    }
                }
                catch (Exception e)
                {
                    string errorMsg = "The process encountered an error and stopped ";
                    
                    Debug.LogException(new CoroutineException(errorMsg, e));
                    
                    coroutinesThreadUnsafe.UnorderredRemoveAt(i--);
                }
            }

            if (_cleared && coroutinesThreadUnsafe.Count == 0)
            {
                _stopping = false;
                _cleared = false;
            }

            yield return null;
        }
    }

    static IEnumerator WaitForUnityYielding(object current, PausableTask task)
    {
        yield return current;
        
        QueueTaskThreadSafe(task);
    }
}
