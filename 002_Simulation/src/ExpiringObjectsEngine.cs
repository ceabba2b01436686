/*
 * Destroys game objects once they outlive a time limit, using one CooldownTimer component to hold
 * each object's start time. Objects reported through the synchronized game-object event are
 * stamped with the current time in the fade-timer dictionary. Each Tick counts the timer's elapsed
 * time down, then sweeps the fade and expiry dictionaries and destroys entries older than the fade
 * duration. Tick does nothing until a CooldownTimer has been added.
 */
using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ExpiringObjectsEngine : IEngine, IInjectionListener, ITickable
{
    [Inject]
    GameObjectPool pool { get; set; }

    [Inject]
    FloatEventSource floatSource { get; set; }

    [Inject]
    SynchronizedGameObjectEvent gameObjectEvent { get; set; }

    private CooldownTimer __pausableEntity;
    private List<GameObject> __objectsToReturn = new List<GameObject>();

    void IInjectionListener.OnDependenciesInjected()
    {
        gameObjectEvent.Subscribe(ProcessParticleTrail);
    }

    public Type[] AcceptedComponents()
    {
        return new Type[] {typeof(CooldownTimer)};
    }

    /// <summary>
    /// Keeps only the latest CooldownTimer; a second Add replaces the first.
    /// </summary>
    public void Add(IComponent entity)
    {
        if (entity is CooldownTimer)
        {
            __pausableEntity = (CooldownTimer) entity;
        }
    }

    /// <summary>
    /// Clears the stored timer on any CooldownTimer removal, not only on removal of the one that is
    /// stored.
    /// </summary>
    public void Remove(IComponent entity)
    {
        if (entity is CooldownTimer)
        {
            __pausableEntity = null;
        }
    }

    public void Tick(float dt)
    {
        if (__pausableEntity == null)
        {
            return;
        }

        // Counts down only while the value is positive, so it can end up to one dt below zero.
        if (__pausableEntity.GetElapsedTime() > 0f)
        {
            __pausableEntity.SetElapsedTime(__pausableEntity.GetElapsedTime() - dt);
        }

        //Iterate though pooled objects
        __DestroyPooledByTime();

        //Iterate though not pooled objects
        __DestroyByTime();
    }

    void __DestroyPooledByTime()
    {
        Dictionary<GameObject, float> objects = __pausableEntity.GetFadeTimers();
        __DestroyByTimeFromDict(objects);
    }

    void __DestroyByTime()
    {
        Dictionary<GameObject, float> objects = __pausableEntity.GetExpiryTimers();
        __DestroyByTimeFromDict(objects);
    }

    void __DestroyByTimeFromDict(Dictionary<GameObject, float> objects)
    {
        if (objects.Count > 0)
        {
            GameObject go;
            int i;
            float currTime = UnityEngine.Time.time;

            // Entries are gathered first and removed afterwards, because a Dictionary cannot
            // change while foreach walks it. Example: start 10.0, fade duration 2.0 and time 12.0
            // give an age of 2.0, so the object is destroyed; at time 11.9 it stays. Null keys,
            // which include destroyed Unity objects, are skipped.
            foreach (var kvp in objects)
            {
                if (kvp.Key != null && currTime - kvp.Value >= __pausableEntity.GetFadeDuration())
                {
                    __objectsToReturn.Add(kvp.Key);
                }
            }

            //Return and vanish data
            if (__objectsToReturn.Count > 0)
            {
                for (i = 0; i < __objectsToReturn.Count; ++i)
                {
                    go = __objectsToReturn[i];
                    objects.Remove(go);
                    UnityEngine.Object.Destroy(go);
                }
            }

            __objectsToReturn.Clear();
        }
    }

    void ProcessParticleTrail(GameObject go)
    {
        __pausableEntity.AddFadeTimer(go, UnityEngine.Time.time);
    }
}
