/*
 * Batches block hits per GameObject and applies them once per late tick to that object's
 * ChunkMeshUpdater. QueueDamage and QueueSharedDamage append to a PendingDamage entry keyed by the
 * object's instance id and mark it dirty. LateTick walks every entry and, for each dirty one,
 * pushes its lists to the mesh updater and empties them. Entries are never removed from the cache,
 * so each object's lists are reused from frame to frame.
 */
using System.Collections.Generic;
using Svelto.Ticker;
using UnityEngine;
using Svelto.DataStructures;

internal sealed class ChunkDamageUpdater : ILateTickable
{
    private Dictionary<int, PendingDamage> _objsCache = new Dictionary<int, PendingDamage>();

    public void QueueDamage(WeaponTargetState view)
    {
        PendingDamage element = ReserveGameObjectElement(view.body.gameObject);

        // Primary hits feed the destroy texture and secondary hits feed the damage texture in
        // HandleBoidsCollision.
        element.DestroyPending.AddRange(view.primaryHits);
        element.DamagePending.AddRange(view.secondaryHits);
        element.IsDirty = true;
    }

    public void QueueSharedDamage(GameObject gameobject, FasterList<Block> sharedEvents, FasterList<Block> damageEvents)
    {
        PendingDamage element = ReserveGameObjectElement(gameobject);

        element.SharedPending.AddRange(sharedEvents);
        element.DamagePending.AddRange(damageEvents);
        element.IsDirty = true;
    }

    /// <summary>
    /// Finds the entry by GetInstanceID and creates it on first use. The ChunkMeshUpdater is
    /// fetched only at creation, so a component added to the object later is not picked up.
    /// </summary>
    PendingDamage ReserveGameObjectElement(GameObject go)
    {
        PendingDamage element;

        if (_objsCache.TryGetValue(go.GetInstanceID(), out element) == false)
        {
            var new_element = new PendingDamage(go);

            _objsCache[go.GetInstanceID()] = new_element;

            element = new_element;
        }

        return element;
    }

    public void LateTick(float delta)
    {
        Dictionary<int, PendingDamage>.Enumerator iterator = _objsCache.GetEnumerator();

        while (iterator.MoveNext())
        {
            PendingDamage element = iterator.Current.Value;

            if (element.IsDirty)
            {
                HandleBoidsCollision(element);

                // Clearing the flag means an entry is handled again only after a new queue call
                // marks it dirty.
                element.IsDirty = false;
            }
        }
    }

    void HandleBoidsCollision(PendingDamage element)
    {
        FasterList<Block> destroyList = element.DestroyPending;
        FasterList<Block> damagedList = element.DamagePending;
        FasterList<Block> destroyAndDamageList = element.SharedPending;
        ChunkMeshUpdater meshUpdater = element.MeshUpdater;

        // Shared blocks count toward both passes: they go to the damage update here and to the
        // destroy update below.
        if (damagedList.Count > 0 || destroyAndDamageList.Count > 0)
        {
            // Objects without a ChunkMeshUpdater still have their lists cleared below, so their
            // queued hits are dropped rather than kept.
            if (meshUpdater != null)
            {
                meshUpdater.UpdateDamageTexture(damagedList, destroyAndDamageList);
            }
        }

        if (destroyList.Count > 0 || destroyAndDamageList.Count > 0)
        {
            if (meshUpdater != null)
            {
                meshUpdater.UpdateDestroyTexture(destroyList, destroyAndDamageList);
            }
        }

        // The lists are cleared even when nothing was applied, so one frame's hits are not applied
        // again in the next frame.
        destroyList.Clear();
        destroyAndDamageList.Clear();
        damagedList.Clear();
    }

private sealed class PendingDamage
    {
        public bool IsDirty;
        public ChunkMeshUpdater MeshUpdater;
        public FasterList<Block> DestroyPending;
        public FasterList<Block> SharedPending;
        public FasterList<Block> DamagePending;

        public PendingDamage(GameObject gameobject)
        {
            DestroyPending = new FasterList<Block>();
            DamagePending = new FasterList<Block>();
            SharedPending = new FasterList<Block>();
            MeshUpdater = gameobject.GetComponent<ChunkMeshUpdater>();
            IsDirty = false;
        }
    }
}
