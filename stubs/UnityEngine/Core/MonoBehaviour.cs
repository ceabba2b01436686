// Stand-in for the Unity engine's MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal void SendEngineMessage(string methodName)
        {
            IEnumerator routine = EngineMessages.Send(this, methodName) as IEnumerator;
            if (routine != null && !isDestroyed && (object)gameObject != null && gameObject.activeInHierarchy)
            {
                StartCoroutine(routine);
            }
        }

        internal override void EngineAwake()
        {
            SendEngineMessage("Awake");
        }

        internal override void EngineEnable()
        {
            SendEngineMessage("OnEnable");
        }

        internal override void EngineDisable()
        {
            SendEngineMessage("OnDisable");
        }

        internal override void EngineDeactivateObject()
        {
            StopAllCoroutines();
        }

        internal override void EngineDestroy()
        {
            StopAllCoroutines();
            SendEngineMessage("OnDestroy");
        }

        internal override void OnCloned()
        {
            m_Started = false;
            m_Coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (isDestroyed || (object)gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            m_Coroutines.Add(coroutine);
            EngineLoop.AddCoroutine(coroutine);
            coroutine.Step();
            if (coroutine.m_Finished)
            {
                m_Coroutines.Remove(coroutine);
            }
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = EngineMessages.Send(this, methodName) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                if (coroutine.m_Routine == routine)
                {
                    coroutine.Stop();
                    m_Coroutines.Remove(coroutine);
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                coroutine.Stop();
            }
            m_Coroutines.Clear();
        }
    }
}
