/*
 * Keeps one particle effect per machine other than the local player and plays a pooled effect on
 * it when asked. RegisterEffect and OnMachineRemoved are hooked to the injected TutorialEventHub
 * and add or drop entries keyed by machine id. OnIdUpdated is hooked to MachineEventRelay and
 * stops an effect that is running. SetRectifierData must run before PlayEffect, because the
 * preallocation factory and EffectInstance.Play both read the template from it.
 */
using System.Collections;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class AlignmentRectifierEffectManager : IWaitForFrameworkDestruction, IInjectionListener
{
    private AlignmentRectifierData rectifierData;

    private GameObjectPool effectPool;

    private MachineEventRelay idNotifier;

    private TutorialEventHub messageBus;

    private TargetingService teamChecker;

    private Dictionary<int, EffectInstance> effects = new Dictionary<int, EffectInstance>();

    public AlignmentRectifierEffectManager()
    {
    }

    /// <summary>
    /// The listeners are added only after injection, because the handlers call TeamChecker and
    /// EffectPool.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        MessageBus.AddStepStartedListener(RegisterEffect);
        IdNotifier.AddOnIdUpdated(OnIdUpdated);
        MessageBus.AddStepCompletedListener(OnMachineRemoved);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        MessageBus.RemoveStepStartedListener(RegisterEffect);
        IdNotifier.RemoveOnIdUpdated(OnIdUpdated);
        MessageBus.RemoveStepCompletedListener(OnMachineRemoved);
        effects.Clear();
    }

    [Inject]
    internal GameObjectPool EffectPool
    {
        private get
        {
            return effectPool;
        }

        set
        {
            effectPool = value;
        }
    }

    [Inject]
    internal MachineEventRelay IdNotifier
    {
        private get
        {
            return idNotifier;
        }

        set
        {
            idNotifier = value;
        }
    }

    [Inject]
    internal TutorialEventHub MessageBus
    {
        private get
        {
            return messageBus;
        }

        set
        {
            messageBus = value;
        }
    }

    [Inject]
    internal TargetingService TeamChecker
    {
        private get
        {
            return teamChecker;
        }

        set
        {
            teamChecker = value;
        }
    }

    /// <summary>
    /// The local player's id never gets an entry, so only other machines are removed; an unknown id
    /// does nothing.
    /// </summary>
    private void OnMachineRemoved(MachineRemovedData data)
    {
        if (!TeamChecker.IsMe(TargetType.Player, data.MachineId))
        {
            effects.Remove(data.MachineId);
        }
    }

    public void ClearRectifierData(AlignmentRectifierData data)
    {
        rectifierData = null;
    }

    /// <summary>
    /// Preallocates three objects under the template's name, with CreateEffectObject as the
    /// factory, so the field has to be assigned first.
    /// </summary>
    public void SetRectifierData(AlignmentRectifierData data)
    {
        rectifierData = data;
        EffectPool.Preallocate(rectifierData.particleEffectTemplate.name, 3, CreateEffectObject);
    }

    /// <summary>
    /// Ids with no registered instance are ignored, and this includes the local player's id.
    /// </summary>
    public void PlayEffect(int id)
    {
        EffectInstance effect;
        if (effects.TryGetValue(id, out effect))
        {
            effect.Play(rectifierData);
        }
    }

    /// <summary>
    /// Stops the view only while the instance still counts as playing, that is, within three
    /// seconds of its last Play.
    /// </summary>
    private void OnIdUpdated(int id)
    {
        EffectInstance effect;
        if (effects.TryGetValue(id, out effect))
        {
            if (effect.GetIsPlaying())
            {
                effect.Stop();
            }
        }
    }

    /// <summary>
    /// Only machines that are not the local player get an effect, and a second registration for the
    /// same id replaces the first.
    /// </summary>
    private void RegisterEffect(SlotData slot)
    {
        if (!TeamChecker.IsMe(TargetType.Player, slot.id))
        {
            effects[slot.id] = new EffectInstance(slot.icon.Root, slot.icon.Cooldown, EffectPool);
        }
    }

    private GameObject CreateEffectObject()
    {
        return GameObjectPool.CreateGameObjectFromPrefab(rectifierData.particleEffectTemplate);
    }

    /// <summary>
    /// Holds the state for one machine: the anchor object, the size and offset taken from the
    /// placement, and the playing flag.
    /// </summary>
    private sealed class EffectInstance
    {
        private GameObject body;

        private GameObjectPool pool;

        private AlignmentRectifierEffectView view;

        private float size;

        private Vector3 offset;

        private bool isPlaying;

        public EffectInstance(GameObject root, TargetPlacement placement, GameObjectPool effectPool)
        {
            // Uses the first Rigidbody found on root or its children, and that Rigidbody's
            // GameObject becomes the parent of every effect played.
            Rigidbody rigidbody = root.GetComponentInChildren<Rigidbody>();
            body = rigidbody.gameObject;
            pool = effectPool;
            ApplyPlacement(placement);
        }

        public bool GetIsPlaying()
        {
            return isPlaying;
        }

        private void SetIsPlaying(bool value)
        {
            isPlaying = value;
        }

        public void Play(AlignmentRectifierData data)
        {
            // Takes an object from the pool under the template's name, or creates one from the
            // template if none is free.
            GameObject effect = pool.Use(data.particleEffectTemplate.name, () => GameObjectPool.CreateGameObjectFromPrefab(data.particleEffectTemplate));
            effect.SetActive(true);
            view = effect.GetComponent<AlignmentRectifierEffectView>();
            effect.transform.parent        = body.transform;
            effect.transform.localRotation = Quaternion.identity;
            effect.transform.localPosition = offset;
            view.SetSize(size);
            view.Play(pool, data);
            SetIsPlaying(true);
            // Each Play starts its own timer, which clears the playing flag after three seconds;
            // Stop does not clear it.
            TaskRunner.Instance.Run(EffectStopRoutine());
        }

        private IEnumerator EffectStopRoutine()
        {
            yield return new WaitForSeconds(3f);

            MarkStopped();
        }

        public void Stop()
        {
            view.Stop();
        }

        private void MarkStopped()
        {
            SetIsPlaying(false);
        }

        private void ApplyPlacement(TargetPlacement placement)
        {
            // Example: a bounds size of (2, 2, 1) has magnitude 3, which gives size 1.5; the
            // bounds centre becomes the local offset under the body.
            size   = placement.BoundsSize.magnitude * 0.5f;
            offset = placement.BoundsCenter;
        }
    }
}
