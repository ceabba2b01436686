/*
 * Maintains pooled box colliders that stand in for nodes of a tree of bounds owners and groups.
 * UpdateSortWeights and RefreshSortWeights take a batch of blocks, mark their entries and parent
 * groups incomplete or complete, and recompute group perimeter and mass toward the root, skipping
 * groups already stamped with the current frame counter. Rebuild then walks the tree from the
 * root, binds a collider to each reached node that is at or below the minimum mass or is a loop,
 * reuses colliders already bound to an owner, and returns to the pool those the walk no longer
 * reaches. ReleaseAll returns every collider at once.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class PhysicsProxyBuilder
{
    /// <summary>
    /// Maps each owner to its bound collider, so a later Rebuild reuses that collider instead of
    /// spawning another.
    /// </summary>
    Dictionary<BodyOwner, BoxCollider> _colliders;
    /// <summary>
    /// Owner and collider pairs handed out by GetProxies; Rebuild removes from it with unordered
    /// removal, so its order is not stable.
    /// </summary>
    FasterList<ColliderBinding> _bindings;
    /// <summary>
    /// Used as a set: the groups from one UpdateSortWeights call whose weights must be recomputed,
    /// each held once however many blocks lead to it.
    /// </summary>
    Dictionary<FaceGroup, bool> _touchedGroups;
    /// <summary>
    /// Bounds entries keyed by the hash code of a block id, as looked up in both sort-weight
    /// methods.
    /// </summary>
    Dictionary<int, BoundsEntry> _entries;

    BodyOwner _root;
    ObjectPool<BoxCollider> _colliderPool;
    int _proxyLayer;
    Func<BoxCollider> _createCollider;
    Transform _proxyParent;
    /// <summary>
    /// Batch counter stamped into each recomputed group's Index and advanced after every
    /// sort-weight call, so a walk stops at a group another walk in the same call already stamped.
    /// </summary>
    int _frame;

    /// <summary>
    /// Loaded once for the type and shared by every collider CreateCollider makes.
    /// </summary>
    static PhysicMaterial _physicMaterial = Resources.Load(ObfuscatedStrings.GetString(1517138934)) as PhysicMaterial;

    public PhysicsProxyBuilder(BodyOwner root, Dictionary<int, BoundsEntry> entries, BoxColliderPool colliderPool)
    {
        _entries = entries;
        _root = root;
        _colliderPool = colliderPool;

        // Storing the method group as a delegate once lets every SpawnCollider pass the same
        // instance to the pool instead of converting it again on each call.
        _createCollider = CreateCollider;

        _colliders = new Dictionary<BodyOwner, BoxCollider>(entries.Count);
        _bindings = new FasterList<ColliderBinding>(entries.Count);
        _touchedGroups = new Dictionary<FaceGroup, bool>(entries.Count);
    }

    public BodyOwner GetRoot()
    {
        return _root;
    }

    /// <summary>
    /// Handles blocks whose entries become incomplete: each entry is marked incomplete, then each
    /// complete parent whose two parts are both incomplete is marked incomplete too, climbing until
    /// a group still has a complete part or is already incomplete. That stopping group is recorded,
    /// and after all blocks each recorded group is recomputed toward the root. Example: clearing
    /// one of two leaf siblings stops at their parent, whose perimeter then comes from the
    /// remaining sibling alone.
    /// </summary>
    public void UpdateSortWeights(FasterList<Block> blocks)
    {
        _touchedGroups.Clear();

        for (int i = blocks.Count - 1; i >= 0; --i)
        {
            var entryHash = blocks[i].id.GetHashCode();
            BoundsEntry entry = null;
            if (_entries.TryGetValue(entryHash, out entry))
            {
                FaceGroup group = entry.GetParentGroup();
                BodyOwner owner = entry;

                owner.SetComplete(false);

                for (; group != null && (group.IsComplete() && (!group.GetFirstPart().IsComplete() && !group.GetSecondPart().IsComplete())); group = group.GetParentGroup())
                {
                    group.SetComplete(false);
                }

                // A null group means no group was left above the entry to stop at, so there is
                // nothing to recompute for it.
                if (group != null)
                    _touchedGroups[group] = true;
            }
            else
                Utility.Console.LogError(ObfuscatedStrings.GetString(1517138909), true);
        }

        foreach (var group in _touchedGroups.Keys)
        {
            UpdateGroupWeights(group, _frame);
        }

        // Advancing the stamp makes every group eligible for recomputation in the next call.
        _frame++;
    }

    /// <summary>
    /// Handles blocks whose entries become complete: each entry and all its ancestors up to the
    /// root are marked complete, and only after every block is marked does a second pass recompute
    /// weights from each entry's parent upward. All completeness flags are thus set before any
    /// perimeter is summed, and within the second pass a walk stops at a group an earlier walk
    /// already stamped.
    /// </summary>
    public void RefreshSortWeights(FasterList<Block> blocks)
    {
        for (int i = blocks.Count - 1; i >= 0; --i)
        {
            var entryHash = blocks[i].id.GetHashCode();
            BoundsEntry entry = null;
            if (_entries.TryGetValue(entryHash, out entry))
            {
                FaceGroup group = entry.GetParentGroup();
                BodyOwner owner = entry;
                owner.SetComplete(true);

                while (group != null)
                {
                    group.SetComplete(true);
                    group = group.GetParentGroup();
                }
            }
            else
                Utility.Console.LogError(ObfuscatedStrings.GetString(1517138909), true);
        }

        for (int i = blocks.Count - 1; i >= 0; --i)
        {
            var entryHash = blocks[i].id.GetHashCode();
            BoundsEntry entry;
            if (_entries.TryGetValue(entryHash, out entry))
                UpdateGroupWeights(entry.GetParentGroup(), _frame);
        }

        _frame++;
    }

    /// <summary>
    /// Walks from start toward the root, stopping at the first incomplete group or one already
    /// stamped with frame. A group with at least one complete part gets a perimeter equal to the
    /// sum of its complete parts' perimeters and a mass from ComputeWeight, or float.MaxValue when
    /// either part can merge; a group with neither part complete keeps its old values but is still
    /// stamped.
    /// </summary>
    void UpdateGroupWeights(FaceGroup start, int frame)
    {
        for (FaceGroup group = start; group != null && (group.IsComplete() && group.Index != frame); group = group.GetParentGroup())
        {
            if (group.GetFirstPart().IsComplete() || group.GetSecondPart().IsComplete())
            {
                group.SetPerimeter(0f);
                if (group.GetFirstPart().IsComplete())
                    group.SetPerimeter(group.GetPerimeter() + group.GetFirstPart().GetPerimeter());

                if (group.GetSecondPart().IsComplete())
                    group.SetPerimeter(group.GetPerimeter() + group.GetSecondPart().GetPerimeter());

                if (group.GetFirstPart().CanMerge() || group.GetSecondPart().CanMerge())
                    group.SetMass(float.MaxValue);
                else
                    group.SetMass(ComputeWeight(group.boundsHolder, group.GetPerimeter(), group.length, group.weight));
            }

            group.Index = frame;
        }
    }

    /// <summary>
    /// Weight is 10 times the square root of surfaceArea over the squared diagonal, plus 5 times
    /// (maxPerimeter minus perimeter) over volume, where a positive perimeter ratio is first passed
    /// with one third through GraphEdge.Min. Example: a 2 by 2 by 2 box has squared diagonal 12 and
    /// volume 8; surfaceArea 12 gives 10 times sqrt(1) = 10, and maxPerimeter 3 with perimeter 1
    /// gives a ratio of 0.25, so the result is 10 + 1.25 = 11.25 if that ratio comes back
    /// unchanged.
    /// </summary>
    static double ComputeWeight(BoundsHolder box, float perimeter, float maxPerimeter, double surfaceArea)
    {
        Bounds bounds = box.Bounds;

        float diagonalSquared = (bounds.max - bounds.min).sqrMagnitude;
        float volume = bounds.size.x * bounds.size.y * bounds.size.z;

        double perimeterRatio = (maxPerimeter - perimeter) / volume;

        if (perimeterRatio > double.Epsilon)
            perimeterRatio = GraphEdge.Min(perimeterRatio, 1.0 / 3.0);

        double areaRatio = Math.Sqrt(surfaceArea / diagonalSquared);

        return areaRatio * 10d + perimeterRatio * 5d;
    }

    /// <summary>
    /// Puts every bound body on the marker layer, walks the tree while AddProxy puts each reached
    /// collider's object on the proxy layer, then recycles each binding whose body still has the
    /// marker layer. The marking must come before the walk; without it an owner the walk no longer
    /// reaches would keep its collider.
    /// </summary>
    public void Rebuild(int proxyLayer, float minimumMass, Transform proxyParent)
    {
        _proxyParent = proxyParent;

        for (int i = _bindings.Count - 1; i >= 0; i--)
        {
            _bindings[i].Body.layer = LayerMasks.MarkerLayerIndex;
        }

        _proxyLayer = proxyLayer;

        CollectProxies(_root, minimumMass);

        // Walking backwards keeps every index still to be checked valid while bindings are
        // removed.
        for (int i = _bindings.Count - 1; i >= 0; i--)
        {
            var binding = _bindings[i];

            if (binding.Body.layer == LayerMasks.MarkerLayerIndex)
            {
                _colliderPool.Recycle(binding.Collider, 0);

                _bindings.UnorderredRemoveAt(i);
                _colliders.Remove(binding.Owner);

                binding.Owner = null;
            }
        }
    }

    internal FasterList<ColliderBinding> GetProxies()
    {
        return _bindings;
    }

    /// <summary>
    /// Returns every collider to the pool with its body on the marker layer and unparented, then
    /// empties both lookups, so a later Rebuild has no collider to reuse.
    /// </summary>
    public void ReleaseAll()
    {
        for (int i = _bindings.Count - 1; i >= 0; i--)
        {
            var binding = _bindings[i];

            binding.Body.layer = LayerMasks.MarkerLayerIndex;
            binding.Body.transform.parent = null;
            _colliderPool.Recycle(binding.Collider, 0);
        }

        _colliders.Clear();
        _bindings.Clear();
    }

    /// <summary>
    /// Factory handed to the pool in SpawnCollider: a new object on the marker layer with the
    /// shared physic material, moved to the proxy layer only when SpawnCollider places it.
    /// </summary>
    public static BoxCollider CreateCollider()
    {
        BoxCollider collider = new GameObject(ObfuscatedStrings.GetString(1517138891)).AddComponent<BoxCollider>();
        collider.gameObject.layer = LayerMasks.MarkerLayerIndex;
        collider.material = _physicMaterial;
        return collider;
    }

    /// <summary>
    /// Depth-first walk without a stack: it moves down through first then second parts and climbs
    /// back through parent links, using previous to tell a return from the second part from a
    /// return from the first. A node is descended only if it is heavier than minimumMass and not a
    /// loop; when it cannot go further down, it gets a proxy if it is at or below that mass or is a
    /// loop. The walk ends when it climbs past the top or reaches an incomplete node, and returns
    /// the number of AddProxy calls.
    /// </summary>
    int CollectProxies(BodyOwner node, float minimumMass)
    {
        BodyOwner previous = null;
        bool descend = true;
        int count = 0;

        while (node != null && node.IsComplete())
        {
            // descend is false after climbing back, so a first part that was already visited is
            // not entered again.
            if (descend)
            {
                BodyOwner firstPart = node.GetFirstPart();
                if (firstPart != null && firstPart.IsComplete() && node.GetMass() > minimumMass && !node.IsLoop())
                {
                    node = node.GetFirstPart();
                    continue;
                }
            }

            BodyOwner secondPart = node.GetSecondPart();
            // The previous check keeps the walk from going back into the second part it has just
            // climbed out of.
            if (secondPart != null && secondPart.IsComplete() && !ReferenceEquals(node.GetSecondPart(), previous) && node.GetMass() > minimumMass && !node.IsLoop())
            {
                node = node.GetSecondPart();
                descend = true;
            }
            else
            {
                // A heavy non-loop node whose parts are both incomplete also ends up here but gets
                // no proxy.
                if (node.GetMass() <= minimumMass || node.IsLoop())
                {
                    count++;
                    AddProxy(node);
                }

                previous = node;
                node = node.GetParentGroup();
                descend = false;
            }
        }

        return count;
    }

    /// <summary>
    /// Owners with zero extent on any axis get no collider. An owner that is already bound keeps
    /// its collider, whose object is only put back on the proxy layer.
    /// </summary>
    void AddProxy(BodyOwner owner)
    {
        Vector3 size = owner.GetBounds().size;
        float volume = size.x * size.y * size.z;

        if (volume > 0f)
        {
            BoxCollider existingCollider;
            if (!_colliders.TryGetValue(owner, out existingCollider))
            {
                BoxCollider collider = SpawnCollider(owner.GetBounds());

                _bindings.Add(new ColliderBinding(owner, collider));
                _colliders[owner] = collider;
            }
            else
                existingCollider.gameObject.layer = _proxyLayer;
        }
    }

    /// <summary>
    /// Takes a collider from the pool with the stored factory, parents it under the proxy parent
    /// and places it at the bounds center in that parent's local space. Reparenting and the
    /// rotation reset happen only when the parent differs, and the size is written only when it
    /// changes.
    /// </summary>
    BoxCollider SpawnCollider(Bounds bounds)
    {
        BoxCollider collider = _colliderPool.Use(0, _createCollider);

        GameObject colliderGameObject = collider.gameObject;
        Transform colliderTransform = colliderGameObject.transform;

        if (_proxyParent != colliderTransform.parent)
        {
            colliderTransform.parent = _proxyParent;
            colliderTransform.localRotation = Quaternion.identity;
        }

        colliderGameObject.layer = _proxyLayer;
        colliderTransform.localPosition = bounds.center;

        if (collider.size != bounds.size)
            collider.size = bounds.size;

        return collider;
    }
}
