// Stand-in for the Unity engine's player loop, driven by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private struct PendingDestroy
        {
            public Object target;
            public float time;
        }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
        private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        private static float s_DeltaTime = 1f / 60f;
        private static bool s_InFrame;
        private static bool s_AtEndOfFrame;

        internal static event Action PhysicsStep;

        public static float DeltaTime
        {
            get { return s_DeltaTime; }
            set { s_DeltaTime = value; }
        }

        internal static int FixedStepCount { get; private set; }

        internal static int EndOfFrameTarget()
        {
            return s_InFrame && !s_AtEndOfFrame ? Time.frameCount : Time.frameCount + 1;
        }

        internal static void AddOperation(AsyncOperation operation)
        {
            s_Operations.Add(operation);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            s_Behaviours.Add(behaviour);
        }

        internal static void AddCoroutine(Coroutine coroutine)
        {
            s_Coroutines.Add(coroutine);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target.m_DestroyPending && delay <= 0f)
            {
                for (int i = 0; i < s_PendingDestroys.Count; i++)
                {
                    if ((object)s_PendingDestroys[i].target == (object)target)
                    {
                        s_PendingDestroys[i] = new PendingDestroy { target = target, time = Mathf.Min(s_PendingDestroys[i].time, Time.time) };
                    }
                }
                return;
            }
            target.m_DestroyPending = true;
            s_PendingDestroys.Add(new PendingDestroy { target = target, time = Time.time + Mathf.Max(0f, delay) });
        }

        private static MonoBehaviour[] LiveBehaviours()
        {
            s_Behaviours.RemoveAll(b => b.isDestroyed);
            return s_Behaviours.ToArray();
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.isDestroyed && behaviour.enabled && (object)behaviour.gameObject != null && behaviour.gameObject.activeInHierarchy && behaviour.m_Awoken;
        }

        private static void CallStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour behaviour in LiveBehaviours())
                {
                    if (!behaviour.m_Started && Runs(behaviour))
                    {
                        behaviour.m_Started = true;
                        any = true;
                        behaviour.SendEngineMessage("Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        private static void CallMessage(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_Started && Runs(behaviour))
                {
                    behaviour.SendEngineMessage(message);
                }
            }
        }

        private static void StepCoroutines(Func<Coroutine, bool> ready)
        {
            s_Coroutines.RemoveAll(c => c.m_Finished);
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.m_Owner.isDestroyed)
                {
                    coroutine.Stop();
                    continue;
                }
                bool due;
                try
                {
                    due = ready(coroutine);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, coroutine.m_Owner);
                    coroutine.Stop();
                    due = false;
                }
                if (due)
                {
                    coroutine.Step();
                }
                if (coroutine.m_Finished)
                {
                    coroutine.m_Owner.m_Coroutines.Remove(coroutine);
                }
            }
        }

        private static void ProcessDestroys()
        {
            for (int guard = 0; guard < 16 && s_PendingDestroys.Count > 0; guard++)
            {
                List<Object> due = new List<Object>();
                for (int i = s_PendingDestroys.Count - 1; i >= 0; i--)
                {
                    if (s_PendingDestroys[i].time <= Time.time)
                    {
                        due.Add(s_PendingDestroys[i].target);
                        s_PendingDestroys.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                due.Reverse();
                foreach (Object target in due)
                {
                    target.m_DestroyPending = false;
                    if (!target.isDestroyed)
                    {
                        target.DestroyNow();
                    }
                }
            }
        }

        public static void RunFrame()
        {
            s_InFrame = true;
            s_AtEndOfFrame = false;
            try
            {
                float unscaled = Mathf.Min(s_DeltaTime, Time.maximumDeltaTime);
                Time.frameCount++;
                Time.unscaledDeltaTime = s_DeltaTime;
                Time.unscaledTime += s_DeltaTime;
                float scaled = unscaled * Time.timeScale;
                float frameTime = Time.time + scaled;
                Time.time = frameTime;
                Time.deltaTime = scaled;
                Time.timeSinceLevelLoad = Time.time - Time.levelLoadTime;

                CallStarts();

                while (Time.timeScale > 0f && Time.fixedTime + Time.fixedDeltaTime <= frameTime + 1E-06f)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.time = Time.fixedTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    CallMessage(LiveBehaviours(), "FixedUpdate");
                    Action physicsStep = PhysicsStep;
                    if (physicsStep != null)
                    {
                        physicsStep();
                    }
                    FixedStepCount++;
                    StepCoroutines(c => c.ReadyAfterFixedStep());
                }

                Time.time = frameTime;
                Time.deltaTime = scaled;

                MonoBehaviour[] behaviours = LiveBehaviours();
                CallMessage(behaviours, "Update");
                StepCoroutines(c => c.ReadyInUpdate());
                CallMessage(LiveBehaviours(), "LateUpdate");
                foreach (AsyncOperation operation in s_Operations.ToArray())
                {
                    if (operation.isDone)
                    {
                        s_Operations.Remove(operation);
                    }
                }
                ProcessDestroys();

                s_AtEndOfFrame = true;
                StepCoroutines(c => c.ReadyAtEndOfFrame());
                ProcessDestroys();
            }
            finally
            {
                s_InFrame = false;
                s_AtEndOfFrame = false;
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.SendEngineMessage("OnApplicationQuit");
                }
            }
            DestroyAll();
        }

        public static void Reset()
        {
            DestroyAll();
            s_Operations.Clear();
            FixedStepCount = 0;
            s_DeltaTime = 1f / 60f;
            Time.ResetAll();
            Rewired.ReInput.players.ResetInputState();
            Application.QuitRequested = false;
        }

        private static void DestroyAll()
        {
            for (int pass = 0; pass < 4 && Object.LiveObjects().Count > 0; pass++)
            {
                foreach (Object obj in Object.LiveObjects())
                {
                    GameObject go = obj as GameObject;
                    if ((object)go != null && !go.isDestroyed && (object)go.transform.parent == null)
                    {
                        go.DestroyNow();
                    }
                }
                foreach (Object obj in Object.LiveObjects())
                {
                    if (!obj.isDestroyed)
                    {
                        obj.DestroyNow();
                    }
                }
            }
            s_Behaviours.Clear();
            foreach (Coroutine coroutine in s_Coroutines)
            {
                coroutine.Stop();
            }
            s_Coroutines.Clear();
            s_PendingDestroys.Clear();
        }
    }
}
