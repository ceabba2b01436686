/*
 * Tracks which scene objects touch each other and checks queued objects a little later for
 * remaining contacts. Contacts are stored both ways as sets of instance ids. PhysicsTick takes
 * queued objects one at a time: one still touching something gets its lock state updated, an error
 * reported and its matching cube destroyed, while a free object with a checker component moves to
 * the verified collision layer and leaves the table. Removing a cube from the cube world purges
 * its ids.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class CollisionResolver : IInjectionListener, IPhysicallyTickable
{
    private GameObject _currentObject;
    /// <summary>
    /// Acts only as a zero/nonzero flag: PhysicsTick clears any positive value on the next tick.
    /// </summary>
    private int _framesToWait;
    private Queue<GameObject> _pendingObjects = new Queue<GameObject>();
    private Dictionary<int, HashSet<int>> _collisions = new Dictionary<int, HashSet<int>>();

    void IInjectionListener.OnDependenciesInjected()
    {
        // Subscribed here because CollisionRegistry is injected by now; the handler drops every
        // entry that mentions the removed cube's object.
        CollisionRegistry.CubeRemovedHandler += new Action<Byte3, CubeCell>((Byte3 position, CubeCell cell) =>
        {
            RemoveObject(cell.GetGameObject());
        });
    }

    [Inject]
    internal CubeWorld CollisionRegistry { private get; set; }

    [Inject]
    internal BlockPool SceneObjectService { private get; set; }

    [Inject]
    internal GridMover CollisionLayers { private get; set; }

    [Inject]
    internal CubeColorManager LayerService { private get; set; }

    private void AddPair(GameObject first, GameObject second)
    {
        int firstId = first.GetInstanceID();
        int secondId = second.GetInstanceID();
        if (_collisions.ContainsKey(firstId))
        {
            _collisions[firstId].Add(secondId);
        }
        else
        {
            HashSet<int> others = new HashSet<int>();
            others.Add(secondId);
            _collisions[firstId] = others;
        }
    }

    private void RemoveObject(GameObject gameObject)
    {
        int id = gameObject.GetInstanceID();
        if (_collisions.ContainsKey(id))
        {
            _collisions.Remove(id);
        }

        // Partner sets are left in place even when this empties them, which is why HasCollisions
        // checks the count and not just the key.
        foreach (KeyValuePair<int, HashSet<int>> pair in _collisions)
        {
            if (pair.Value != null && pair.Value.Contains(id))
            {
                pair.Value.Remove(id);
            }
        }
    }

    private void RemovePair(GameObject first, GameObject second)
    {
        int firstId = first.GetInstanceID();
        int secondId = second.GetInstanceID();
        if (_collisions.ContainsKey(firstId))
        {
            HashSet<int> others = _collisions[firstId];
            others.Remove(secondId);
            // Empty sets are dropped, so the key disappears once the last contact ends.
            if (others.Count == 0)
            {
                _collisions.Remove(first.GetInstanceID());
            }
            else
            {
                _collisions[firstId] = others;
            }
        }
    }

    private bool HasCollisions(GameObject gameObject)
    {
        int id = gameObject.GetInstanceID();
        if (_collisions.ContainsKey(id))
        {
            int count = _collisions[id].Count;
            if (count > 0)
            {
                LayerService.UpdateCubeLockState(gameObject, false);
                return true;
            }
        }

        // Reached only with no contacts; an object without the checker component is left as it is.
        Mothership.CubeCollisionCheckerComponent checker = gameObject.GetComponent<Mothership.CubeCollisionCheckerComponent>();
        if (checker)
        {
            checker.MoveToVerifiedCollisionLayer();
            RemoveObject(gameObject);
        }
        return false;
    }

    public void RegisterCollision(GameObject first, GameObject second, bool isColliding)
    {
        // Both directions are recorded so a lookup on either object finds the other.
        if (isColliding)
        {
            AddPair(first, second);
            AddPair(second, first);
        }
        else
        {
            RemovePair(first, second);
            RemovePair(second, first);
        }
    }

    public void QueueForCheck(GameObject gameObject)
    {
        _pendingObjects.Enqueue(gameObject);
    }

    public void PhysicsTick(float deltaSec)
    {
        // Trace: tick N dequeues, sets the flag and returns; tick N+1 clears the flag; tick N+2
        // checks the object. A null dequeued object leaves the flag at 0, so the next object is
        // taken on the following tick.
        if (_pendingObjects.Count > 0 && _currentObject == null && _framesToWait == 0)
        {
            _currentObject = _pendingObjects.Dequeue();
            if (_currentObject != null)
            {
                _framesToWait = 2;
            }
            return;
        }

        if (_framesToWait == 0 && _currentObject != null)
        {
            if (HasCollisions(_currentObject))
            {
                ErrorReporter.Report(ObfuscatedStrings.GetString(1517041557), ObfuscatedStrings.GetString(1517041517) + _currentObject.GetType().ToString(), null, null);
                Debug.Log(ObfuscatedStrings.GetString(1517041460) + _currentObject.GetType().ToString());
                ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517041435)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517041392))), null, true);

                // Finds the first active block whose cube object is the colliding object and
                // destroys only that block.
                HashSet<Block> blocks = CollisionRegistry.GetActiveBlocks();
                foreach (Block block in blocks)
                {
                    GameObject blockObject = CollisionRegistry.GetCubeObject(block.position);
                    if (blockObject == _currentObject)
                    {
                        SceneObjectService.DestroyCube(block);
                        break;
                    }
                }
            }
            // Cleared whether or not a collision was found, which frees the resolver for the next
            // queued object.
            _currentObject = null;
        }

        if (_framesToWait > 0)
        {
            _framesToWait = 0;
        }
    }
}
