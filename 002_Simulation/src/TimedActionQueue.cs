/// <summary>
/// Base class for a FIFO of WeightedSpawnData items. EnqueueItem stamps each item with a deadline
/// five time units past a running clock, and Advance moves that clock forward. When the head's
/// deadline has passed, its per-key cube-type counts go to the subclass's ProcessCubeCounts and the
/// item leaves the queue. DrainQueue flushes every pending item at once; RegisterObserver hooks it
/// to an IntEventAdapter built on EntityRepository.
/// </summary>
internal abstract class TimedActionQueue
{
    protected TimedActionQueue()
    {
    }

    [Svelto.IoC.Inject]
    public IntEventObservable EntityRepository {
        private get { return entityRepository; }
        set { entityRepository = value; }
    }

    public void Advance(float d)
    {
        elapsedTime += d;
        
        // Only the head is checked, so at most one item leaves per call. With deadlines 5 and 5.2
        // and the clock jumping to 6, the second item leaves on the next call.
        if (pendingQueue.Count > 0 && elapsedTime >= pendingQueue.First.Value.GetTotalWeight())
        {
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> cubeCounts = pendingQueue.First.Value.GetWeights();
            ProcessCubeCounts(cubeCounts);
            DequeueFirst();
        }
    }

    /// <summary>
    /// EntityRepository must be injected before this runs, and UnregisterObserver expects observer
    /// to have been created here.
    /// </summary>
    protected void RegisterObserver()
    {
        observer = new IntEventAdapter(EntityRepository);

        observer.AddAction(new Svelto.Observer.ObserverAction<int>(DrainQueue));
    }

    protected void UnregisterObserver()
    {
        observer.RemoveAction(new Svelto.Observer.ObserverAction<int>(DrainQueue));

        observer = null;
    }

    protected void DrainQueue(ref int value)
    {
        // Count is captured first and each pass removes the head, so every item present on entry
        // is processed in queue order.
        for (int count = pendingQueue.Count, i = 0; i < count; i++)
        {
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> cubeCounts = pendingQueue.First.Value.GetWeights();
            ProcessCubeCounts(cubeCounts);
            DequeueFirst();
        }
    }

    protected void CountCubeTypes(int key, Svelto.DataStructures.FasterList<Block> blocks, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> counts)
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            Block block = blocks[i];
            System.Collections.Generic.Dictionary<uint, uint> countsByType = null;

            // The per-key map is created lazily, so a key with an empty block list gets no entry.
            if (!counts.TryGetValue(key, out countsByType))
            {
                countsByType = new System.Collections.Generic.Dictionary<uint, uint>();
                counts.Add(key, countsByType);
            }

            uint cubeTypeId = block.GetPersistentCubeData().cubeType.ID;

            // Blocks of types 7, 7 and 3 under key 2 produce counts[2] = {7:2, 3:1}.
            if (!countsByType.ContainsKey(cubeTypeId))
                countsByType.Add(cubeTypeId, 0);
            
            countsByType[cubeTypeId] += 1;
        }
    }

    protected void RemoveFromQueue(WeightedSpawnData item)
    {
        // Both removal paths set the weight to -1 before unlinking the item.
        item.SetTotalWeight(-1);
        // LinkedList.Remove unlinks the first matching node and does nothing if the item is
        // absent.
        pendingQueue.Remove(item);
    }

    void DequeueFirst()
    {
        pendingQueue.First.Value.SetTotalWeight(-1);
        pendingQueue.RemoveFirst();
    }

    protected void EnqueueItem(WeightedSpawnData item)
    {
        // An item enqueued at elapsedTime 3.5 becomes due at 8.5.
        item.SetTotalWeight(elapsedTime + 5);
        pendingQueue.AddLast(item);
    }

    abstract protected void ProcessCubeCounts(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> cubeCounts);
    
    protected System.Collections.Generic.Dictionary<int, WeightedSpawnData> queuedByKey = new System.Collections.Generic.Dictionary<int, WeightedSpawnData>();
    protected System.Collections.Generic.LinkedList<WeightedSpawnData> pendingQueue = new System.Collections.Generic.LinkedList<WeightedSpawnData>();
    /// <summary>
    /// Advance adds every delta to this value, and nothing in this class resets it.
    /// </summary>
    float elapsedTime;

    IntEventAdapter observer;
    IntEventObservable entityRepository;
}
