/*
 * Groups a structure's blocks into connected islands and keeps the island with the largest summed
 * CPU rating as the main one, whose blocks have log true while all other blocks get log false.
 * Each island is keyed by a root block in mCurrentIslands, mIslandRoots maps every block to its
 * root, and mSelectedConnectedIsland names the main root. ActivateMainGroup and
 * SplitDisconnectedCubes rebuild every island from CubeWorld's active blocks. OnCubeRemoved and
 * OnCubeAdded instead split or merge islands incrementally. Listeners receive the blocks that were
 * unlogged, newly logged or detached.
 */
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class StructureConnectivity : IInjectionListener
{
    /// <summary>
    /// Shared by all instances. FindDisconnectedCubes fills it, and BuildSplitIslands reads it in
    /// steps of three.
    /// </summary>
    private static readonly FasterList<uint> sRemovedIndices = new FasterList<uint>();
    /// <summary>
    /// Holds every node reached by FloodFillIsland so their isSelected and isMarked flags can be
    /// reset when the fill ends; it is emptied after each fill.
    /// </summary>
    private static readonly FasterList<GraphNode> sVisitedNodes = new FasterList<GraphNode>();

    private readonly FasterList<Block> mSplitStructures = new FasterList<Block>();
    private readonly HashSet<GraphNode> mVisitedComponents = new HashSet<GraphNode>();
    /// <summary>
    /// Holds the blocks newly given log true by the current operation and is passed to the changed
    /// listeners. It is also reused as scratch space.
    /// </summary>
    private readonly FasterList<Block> mIslandsMergesFasterList = new FasterList<Block>();
    /// <summary>
    /// Holds the blocks set to log false by the last operation. PerturbatePhysicsIsland replaces it
    /// with the list FindDisconnectedCubes returns.
    /// </summary>
    private FasterList<Block> mUnloggedRenderGroups = new FasterList<Block>();
    private CubeCostCalculator mCostCalculator;
    private readonly HashSet<Block> mStructuralComponentsToProcess = new HashSet<Block>();
    /// <summary>
    /// Maps an island's root block to its group; each block in that group maps back to the root
    /// through mIslandRoots.
    /// </summary>
    private readonly Dictionary<Block, CubeGroup> mCurrentIslands = new Dictionary<Block, CubeGroup>();
    private readonly Dictionary<Block, Block> mIslandRoots = new Dictionary<Block, Block>();
    /// <summary>
    /// Holds the roots of islands split off by a removal, or the roots of unlogged islands touching
    /// an added block that are about to be absorbed.
    /// </summary>
    private readonly HashSet<Block> mMergingIslands = new HashSet<Block>();
    /// <summary>
    /// Work queue shared by FloodFillIsland, ConnectToNeighbours and BreathFirstConnectedParts.
    /// FloodFillIsland clears it, so its contents must be used before a fill starts.
    /// </summary>
    private readonly Queue<GraphNode> mConnectedStructuralComponentsQueue = new Queue<GraphNode>();
    private Block mSelectedConnectedIsland;
    /// <summary>
    /// Each event starts as an empty delegate, so invoking it needs no null check even when there
    /// are no listeners.
    /// </summary>
    private Action<FasterList<Block>> mCubesRemovedObservers = delegate { };
    private Action<FasterList<Block>> mCubesChangedObservers = delegate { };
    private Action<FasterList<Block>> mCubesDetachedObservers = delegate { };

    [Inject]
    internal CubeWorld CubeProvider { private get; set; }

    [Inject]
    internal ConfigProvider WeightProvider { private get; set; }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls do not lose
    /// listeners.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCubesRemovedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesRemovedObservers += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCubesRemovedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesRemovedObservers -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCubesChangedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesChangedObservers += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCubesChangedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesChangedObservers -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCubesDetachedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesDetachedObservers += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCubesDetachedListener(Action<FasterList<Block>> listener)
    {
        this.mCubesDetachedObservers -= listener;
    }

    /// <summary>
    /// Begins at the current main root, then takes any unprocessed block and builds one island per
    /// pass over graph outputs. Only a strictly heavier island replaces the selection, so with
    /// weights 5, 8, 8 the second island wins. Each island's blocks are struck from the to-process
    /// set until it is empty.
    /// </summary>
    private void MergeUnStructuralIslands(HashSet<Block> islands)
    {
        this.mStructuralComponentsToProcess.UnionWith(islands);
        uint currentIslandWeight = 0u;
        Block structuralComponent = this.mSelectedConnectedIsland;
        while (this.mStructuralComponentsToProcess.Count > 0)
        {
            CubeGroup islandInfo = this.BuildIsland(structuralComponent);
            if (islandInfo.totalWeight > currentIslandWeight)
            {
                currentIslandWeight = islandInfo.totalWeight;
                this.mSelectedConnectedIsland = structuralComponent;
            }
            this.mStructuralComponentsToProcess.ExceptWith(islandInfo.cubes);
            if (this.mStructuralComponentsToProcess.Count > 0)
            {
                structuralComponent = this.GetOneStrcuralComponentToBeProcessed();
            }
        }
    }

    /// <summary>
    /// Grows each island through geometric connection points via MergeConnectedNodes instead of
    /// existing graph edges, and starts from an arbitrary block rather than the current main root.
    /// </summary>
    private void SplitStructureBreakingIslands(HashSet<Block> islands)
    {
        this.mStructuralComponentsToProcess.UnionWith(islands);
        uint currentIslandWeight = 0u;
        while (this.mStructuralComponentsToProcess.Count > 0)
        {
            Block oneStrcuralComponentToBeProcessed = this.GetOneStrcuralComponentToBeProcessed();
            CubeGroup islandInfo = this.MergeConnectedNodes(oneStrcuralComponentToBeProcessed);
            if (islandInfo.totalWeight > currentIslandWeight)
            {
                currentIslandWeight = islandInfo.totalWeight;
                this.mSelectedConnectedIsland = oneStrcuralComponentToBeProcessed;
            }
            this.mStructuralComponentsToProcess.ExceptWith(islandInfo.cubes);
        }
    }

    public int GetRemovedCount()
    {
        return this.mUnloggedRenderGroups.Count;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // The calculator needs WeightProvider, so it can only be built once injection has
        // finished.
        this.mCostCalculator = new CubeCostCalculator(this.WeightProvider);
    }

    public FasterList<Block> GetOtherGroupCubes()
    {
        this.mSplitStructures.Clear();
        foreach (KeyValuePair<Block, CubeGroup> current in this.mCurrentIslands)
        {
            if (current.Key != this.mSelectedConnectedIsland)
            {
                this.mSplitStructures.AddRange(current.Value.cubes, current.Value.cubes.Count);
            }
        }
        return this.mSplitStructures;
    }

    public bool HasMultipleGroups()
    {
        return this.mCurrentIslands.Keys.Count > 1;
    }

    public void ActivateMainGroup()
    {
        // Island bookkeeping is rebuilt from scratch, so previous roots are dropped first.
        this.mCurrentIslands.Clear();
        this.mIslandRoots.Clear();
        HashSet<Block> connectedLogableStructuralComponents = this.CubeProvider.GetActiveBlocks();
        this.MergeUnStructuralIslands(connectedLogableStructuralComponents);
        // Island building sets log false on every block it reaches, so only the main island's
        // blocks are switched back to true here.
        HashSet<Block> component = this.mCurrentIslands[this.mSelectedConnectedIsland].cubes;
        foreach (Block current in component)
        {
            current.log = true;
        }
    }
 
    /// <summary>
    /// Sets log true on the main island and false everywhere else, then reports the unlogged blocks
    /// to the detached listeners, even when that list is empty.
    /// </summary>
    public void SplitDisconnectedCubes()
    {
        this.mCurrentIslands.Clear();
        this.mIslandRoots.Clear();
        HashSet<Block> loggableConnectedStructuralComponents = this.CubeProvider.GetActiveBlocks();
        this.SplitStructureBreakingIslands(loggableConnectedStructuralComponents);
        this.mUnloggedRenderGroups.Clear();
        // With no active blocks there is no main island to look up, so the log pass is skipped.
        if (loggableConnectedStructuralComponents.Count > 0)
        {
            HashSet<Block> structuresInMainlyIsland = this.mCurrentIslands[this.mSelectedConnectedIsland].cubes;
            foreach(Block current in loggableConnectedStructuralComponents)
            {
                if(!structuresInMainlyIsland.Contains(current))
                {
                    this.mUnloggedRenderGroups.Add(current);
                    current.log = false;
                }
                else
                {
                    current.log = true;
                }
            }
        }
        this.mCubesDetachedObservers(this.mUnloggedRenderGroups);
    }

    internal void OnCubeRemoved(Block removedCube)
    {
        this.PerturbatePhysicsIsland(removedCube);
    }

    internal void OnCubeAdded(Block addedCube)
    {
        this.UnperturbatePhysicsIsland(addedCube);
    }

    /// <summary>
    /// Returns whichever block the set enumerates first, or null when the set is empty; HashSet
    /// order is unspecified.
    /// </summary>
    private Block GetOneStrcuralComponentToBeProcessed()
    {
        Block result;
        using (IEnumerator<Block> enumerator = this.mStructuralComponentsToProcess.GetEnumerator())
        {
            if (enumerator.MoveNext())
            {
                result = enumerator.Current;
            }
            else
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Creates an island keyed by the block and marks the block logged. Neighbours that the
    /// breadth-first pass then logs join this island.
    /// </summary>
    private CubeGroup MergeConnectedNodes(Block keyStructuralComponent)
    {
        this.mConnectedStructuralComponentsQueue.Clear();
        this.mIslandsMergesFasterList.Clear();
        CubeGroup islandInfo = this.CreateIsland(keyStructuralComponent);
        this.mConnectedStructuralComponentsQueue.Enqueue(keyStructuralComponent.GetGraphNode());
        keyStructuralComponent.GetGraphNode().SetParent(null);
        keyStructuralComponent.log = true;
        this.BreathFirstConnectedParts(keyStructuralComponent, this.mConnectedStructuralComponentsQueue);
        return islandInfo;
    }

    /// <summary>
    /// Splits off each piece the cost calculator reports as cut off into its own island, and the
    /// old island keeps its root. The heaviest island, possibly one of the pieces, becomes main.
    /// Blocks losing log true are reported.
    /// </summary>
    private void PerturbatePhysicsIsland(Block removedCube)
    {
        this.mUnloggedRenderGroups.Clear();
        sRemovedIndices.Clear();
        this.mUnloggedRenderGroups = this.mCostCalculator.FindDisconnectedCubes(removedCube, sRemovedIndices);
        // Edges are cut before the pieces are flood-filled, so no fill passes back through the
        // removed block.
        removedCube.GetGraphNode().DisconnectOutputs();
        removedCube.GetGraphNode().DisconnectInputs();
        this.BuildSplitIslands(this.mMergingIslands, this.mUnloggedRenderGroups, sRemovedIndices);
        Block removedCubeRoot = this.DetachFromIsland(removedCube, this.mMergingIslands);
        Block heaviestIsland = this.FindHeaviestIsland();
        if (heaviestIsland != this.mSelectedConnectedIsland)
        {
            // Remove doubles as the test: true means the new main island is one of the pieces just
            // split off.
            if (this.mMergingIslands.Remove(heaviestIsland))
            {
                // The old main island's blocks are unlogged, but the new main island's blocks were
                // also in the disconnected list, so they are taken back off it. They are then
                // logged again, because their fill had set them false.
                this.mUnloggedRenderGroups.AddRange(this.mCurrentIslands[this.mSelectedConnectedIsland].cubes);
                for (int i = this.mUnloggedRenderGroups.Count - 1; i >= 0; i--)
                {
                    if (this.mCurrentIslands[heaviestIsland].cubes.Contains(this.mUnloggedRenderGroups[i]))
                    {
                        this.mUnloggedRenderGroups[i].GetGraphNode().isMarked = false;
                        this.mUnloggedRenderGroups.UnorderredRemoveAt(i);
                    }
                }
                foreach (Block current in this.mCurrentIslands[heaviestIsland].cubes)
                {
                    current.log = true;
                }
            }
            else
            {
                // An existing island overtook the main one, so its blocks are newly logged and go
                // to the changed listeners.
                this.mUnloggedRenderGroups.AddRange(this.mCurrentIslands[this.mSelectedConnectedIsland].cubes);
                this.mIslandsMergesFasterList.Clear();
                this.mIslandsMergesFasterList.AddRange(this.mCurrentIslands[heaviestIsland].cubes);
                this.SetLogState(this.mIslandsMergesFasterList, true);
                this.mCubesChangedObservers(this.mIslandsMergesFasterList);
            }
            this.mSelectedConnectedIsland = heaviestIsland;
        }
        // When the removed block was its island's root, that island entry is dropped, and a main
        // root equal to it becomes null.
        if (removedCubeRoot == removedCube)
        {
            this.mCurrentIslands[removedCube].cubes.Clear();
            this.mCurrentIslands.Remove(removedCube);
            if (removedCube == this.mSelectedConnectedIsland)
            {
                this.mSelectedConnectedIsland = null;
            }
        }
        this.mIslandRoots.Remove(removedCube);
        this.SetLogState(this.mUnloggedRenderGroups, false);
        // Listeners hear of the unlogged blocks only when the removed block still has log true at
        // this point.
        if (removedCube.log)
        {
            this.mCubesRemovedObservers(this.mUnloggedRenderGroups);
        }
    }

    /// <summary>
    /// Takes the removed block out of its old island and subtracts each split piece's blocks and
    /// weight, leaving the part still joined to the old root. Returns that root.
    /// </summary>
    private Block DetachFromIsland(Block removedCube, HashSet<Block> splitIslands)
    {
        Block islandRoot = this.mIslandRoots[removedCube];
        CubeGroup island = this.mCurrentIslands[islandRoot];
        island.RemoveCube(removedCube);
        foreach (Block current in splitIslands)
        {
            island.MergeFrom(this.mCurrentIslands[current]);
        }
        return islandRoot;
    }

    /// <summary>
    /// Only the first value of each triple is read, as an index into cubes; indices [0, x, y, 4, x,
    /// y] build islands rooted at cubes[0] and cubes[4].
    /// </summary>
    private void BuildSplitIslands(HashSet<Block> islandRoots, FasterList<Block> cubes, FasterList<uint> indices)
    {
        islandRoots.Clear();
        for (int i = 0; i < indices.Count; i += 3)
        {
            Block islandRoot = cubes[(int)indices[i]];
            this.BuildIsland(islandRoot);
            islandRoots.Add(islandRoot);
        }
    }

    /// <summary>
    /// The entry must exist before the fill, because FloodFillIsland adds blocks to
    /// mCurrentIslands[root]; this fill uses log false.
    /// </summary>
    private CubeGroup BuildIsland(Block keyStructuralComponent)
    {
        this.mIslandsMergesFasterList.Clear();
        CubeGroup islandInfo = this.CreateIsland(keyStructuralComponent);
        this.FloodFillIsland(keyStructuralComponent.GetGraphNode(), false);
        return islandInfo;
    }

    /// <summary>
    /// Replaces any group already stored under this root and maps the root to itself.
    /// </summary>
    private CubeGroup CreateIsland(Block keyStructuralComponent)
    {
        CubeGroup keyIslandInfo = new CubeGroup(this.WeightProvider);
        keyIslandInfo.AddCube(keyStructuralComponent);
        this.mCurrentIslands[keyStructuralComponent] = keyIslandInfo;
        this.mIslandRoots[keyStructuralComponent] = keyStructuralComponent;
        return keyIslandInfo;
    }

    /// <summary>
    /// Breadth-first fill over graph outputs. Each reached block joins the root's island, maps to
    /// the root, gets a parent link forming a tree and takes the given log value. With log true the
    /// blocks are also collected for the changed listeners.
    /// </summary>
    private void FloodFillIsland(GraphNode rootNode, bool log)
    {
        this.mConnectedStructuralComponentsQueue.Clear();
        rootNode.SetParent(null);
        rootNode.isSelected = true;
        Block root = rootNode.GetNodeData();
        root.log = log;
        if (log)
        {
            this.mIslandsMergesFasterList.Add(root);
        }
        this.mConnectedStructuralComponentsQueue.Enqueue(rootNode);
        sVisitedNodes.Add(rootNode);
        while (this.mConnectedStructuralComponentsQueue.Count > 0)
        {
            GraphNode node = this.mConnectedStructuralComponentsQueue.Dequeue();
            FasterList<GraphNode> outputs = node.GetOutputs();
            for (int i = outputs.Count - 1; i >= 0; i--)
            {
                GraphNode output = outputs[i];
                Block cube = output.GetNodeData();
                // isSelected marks nodes already reached, so each node is enqueued once even when
                // the graph has cycles.
                if (!output.isSelected)
                {
                    output.isSelected = true;
                    output.SetParent(node);
                    this.mIslandRoots[cube] = rootNode.GetNodeData();
                    this.mCurrentIslands[root].AddCube(cube);
                    this.mConnectedStructuralComponentsQueue.Enqueue(output);
                    sVisitedNodes.Add(output);
                    cube.log = log;
                    if (log)
                    {
                        this.mIslandsMergesFasterList.Add(cube);
                    }
                }
            }
        }
        // Clearing the flags lets the next traversal start with every node unselected and
        // unmarked.
        for (int j = sVisitedNodes.Count - 1; j >= 0; j--)
        {
            GraphNode visitedNode = sVisitedNodes[j];
            visitedNode.isMarked = false;
            visitedNode.isSelected = false;
        }
        sVisitedNodes.Clear();
    }

    /// <summary>
    /// Takes any strictly heavier island, or an equally heavy one split off in this removal. If the
    /// main island weighs 10 after the removal and a split piece also weighs 10, the piece wins.
    /// Among equal pieces, the last one enumerated wins.
    /// </summary>
    private Block FindHeaviestIsland()
    {
        uint maxWeight = this.mCurrentIslands[this.mSelectedConnectedIsland].totalWeight;
        Block heaviestIsland = this.mSelectedConnectedIsland;
        foreach (KeyValuePair<Block, CubeGroup> current in this.mCurrentIslands)
        {
            if (current.Value.totalWeight > maxWeight || (this.mMergingIslands.Contains(current.Key) && current.Value.totalWeight >= maxWeight))
            {
                maxWeight = current.Value.totalWeight;
                heaviestIsland = current.Key;
            }
        }
        return heaviestIsland;
    }

    private void SetLogState(FasterList<Block> cubes, bool log)
    {
        for (int i = 0; i < cubes.Count; i++)
        {
            Block cube = cubes[i];
            cube.log = log;
            cube.GetGraphNode().isMarked = false;
        }
    }

    private void UnperturbatePhysicsIsland(Block addedCube)
    {
        this.mUnloggedRenderGroups.Clear();
        this.mIslandsMergesFasterList.Clear();
        this.AttachToIsland(addedCube);
    }

    /// <summary>
    /// Connects the added block to its geometric neighbours. Without a logged neighbour the block
    /// starts its own island. Otherwise it joins that neighbour's island, logging spreads into the
    /// unlogged neighbours, and their old islands are removed.
    /// </summary>
    private void AttachToIsland(Block keyStructuralComponent)
    {
        this.mMergingIslands.Clear();
        GraphNode keyNode = keyStructuralComponent.GetGraphNode();
        GraphNode loggedNeighbour = this.ConnectToNeighbours(keyNode);
        // The queue is copied here because BuildSingleIslandInfo's fill clears it.
        GraphNode[] array = this.mConnectedStructuralComponentsQueue.ToArray();
        for (int i = 0; i < array.Length; i++)
        {
            Block neighbour = array[i].GetNodeData();
            Block neighbourRoot = this.mIslandRoots[neighbour];
            this.mMergingIslands.Add(neighbourRoot);
        }
        if (loggedNeighbour == null)
        {
            this.BuildSingleIslandInfo(keyStructuralComponent, keyNode);
        }
        else
        {
            this.mIslandsMergesFasterList.Add(keyStructuralComponent);
            keyStructuralComponent.log = true;
            keyNode.SetParent(loggedNeighbour);
            Block islandRoot = this.mIslandRoots[loggedNeighbour.GetNodeData()];
            this.mIslandRoots[keyNode.GetNodeData()] = islandRoot;
            this.mCurrentIslands[islandRoot].AddCube(keyStructuralComponent);
            this.BreathFirstConnectedParts(islandRoot, this.mConnectedStructuralComponentsQueue);
            // The absorbed islands' entries are dropped; the blocks the pass logged were already
            // added to the neighbour's island.
            foreach (Block current in this.mMergingIslands)
            {
                this.mCurrentIslands[current].cubes.Clear();
                this.mCurrentIslands.Remove(current);
            }
            this.mCubesChangedObservers(this.mIslandsMergesFasterList);
        }
    }

    /// <summary>
    /// Adds the block's own weight to that of every touching unlogged island and compares the total
    /// with the main island. With main 10, block 2 and neighbours 5 and 4, the total is 11, so the
    /// new island becomes main. With neighbours 3 and 4, the total is 9 and it stays unlogged.
    /// </summary>
    private void BuildSingleIslandInfo(Block keyStructuralComponent, GraphNode keyNode)
    {
        CubeGroup keyIslandInfo = this.CreateIsland(keyStructuralComponent);
        keyNode.SetParent(null);
        uint totalWeight = keyIslandInfo.totalWeight;
        foreach (Block current in this.mMergingIslands)
        {
            totalWeight += this.mCurrentIslands[current].totalWeight;
            this.mCurrentIslands[current].cubes.Clear();
            this.mCurrentIslands.Remove(current);
        }
        // With no usable main island, for example after the main root was removed, the new island
        // becomes main outright.
        if (this.mSelectedConnectedIsland == null || !this.mCurrentIslands.ContainsKey(this.mSelectedConnectedIsland))
        {
            this.mSelectedConnectedIsland = keyStructuralComponent;
            this.FloodFillIsland(keyNode, true);
            this.mCubesChangedObservers(this.mIslandsMergesFasterList);
        }
        else if (totalWeight > this.mCurrentIslands[this.mSelectedConnectedIsland].totalWeight)
        {
            // The old main island's blocks are unlogged and reported before the new island is
            // filled with log true.
            HashSet<Block> mainIslandCubes = this.mCurrentIslands[this.mSelectedConnectedIsland].cubes;
            foreach (Block current in mainIslandCubes)
            {
                current.log = false;
                this.mUnloggedRenderGroups.Add(current);
            }
            this.mCubesRemovedObservers(this.mUnloggedRenderGroups);
            this.mSelectedConnectedIsland = keyStructuralComponent;
            this.FloodFillIsland(keyNode, true);
            this.mCubesChangedObservers(this.mIslandsMergesFasterList);
        }
        else
        {
            // Only the added block is reported, since the absorbed neighbours were already
            // unlogged.
            this.FloodFillIsland(keyNode, false);
            this.mUnloggedRenderGroups.Add(keyStructuralComponent);
            this.mCubesRemovedObservers(this.mUnloggedRenderGroups);
        }
    }

    /// <summary>
    /// Links the node both ways to each neighbour found through its connection points. Unlogged
    /// neighbours are queued, and the last logged neighbour found, or null, is returned.
    /// </summary>
    private GraphNode ConnectToNeighbours(GraphNode keyNode)
    {
        this.mConnectedStructuralComponentsQueue.Clear();
        GraphNode loggedNeighbour = null;
        List<ConnectionPoint> connectionPoints = keyNode.GetConnectionPoints();
        for (int i = 0; i < connectionPoints.Count; i++)
        {
            ConnectionPoint connectionPoint = connectionPoints[i];
            ConnectionPoint otherConnectionPoint;
            Block neighbour = this.FindIntersectingBroadphasePart(keyNode, connectionPoint, out otherConnectionPoint);
            if (neighbour != null)
            {
                GraphNode neighbourNode = neighbour.GetGraphNode();
                BotControllers.ConnectNodes(keyNode, neighbourNode, connectionPoint);
                BotControllers.ConnectNodes(neighbourNode, keyNode, otherConnectionPoint);
                if (neighbourNode.GetNodeData().log)
                {
                    loggedNeighbour = neighbourNode;
                }
                else
                {
                    this.mConnectedStructuralComponentsQueue.Enqueue(neighbourNode);
                }
            }
        }
        return loggedNeighbour;
    }

    /// <summary>
    /// A dequeued node joins the root's island with log true when a neighbour is logged at that
    /// moment; missing links to logged neighbours are added both ways. Unlogged neighbours not yet
    /// seen are queued, so logging spreads outward.
    /// </summary>
    private void BreathFirstConnectedParts(Block keyStructuralComponent, Queue<GraphNode> connectedStructures)
    {
        this.mVisitedComponents.Clear();
        while (connectedStructures.Count > 0)
        {
            GraphNode broadphasePart = connectedStructures.Dequeue();
            GraphNode broadphasePart2;
            List<ConnectionPoint> connectionPoints = broadphasePart.GetConnectionPoints();
            bool flag = false;
            int i = 0;
            while (i < connectionPoints.Count)
            {
                ConnectionPoint connectionPoint = connectionPoints[i];
                ConnectionPoint otherConnectionPoint;
                Block structuralComponent = this.FindIntersectingBroadphasePart(broadphasePart, connectionPoint, out otherConnectionPoint);
                if (structuralComponent != null)
                {
                    broadphasePart2 = structuralComponent.GetGraphNode();
                    if (broadphasePart2.GetNodeData().log)
                    {
                        if (!flag)
                        {
                            broadphasePart.GetNodeData().log = true;
                            broadphasePart.isMarked = false;
                            this.mIslandsMergesFasterList.Add(broadphasePart.GetNodeData());
                            this.mIslandRoots[broadphasePart.GetNodeData()] = keyStructuralComponent;
                            this.mCurrentIslands[keyStructuralComponent].AddCube(broadphasePart.GetNodeData());
                            broadphasePart.SetParent(broadphasePart2);
                            // flag stops the node from being added and reparented again for a
                            // second logged neighbour.
                            flag = true;
                        }
                        if (!broadphasePart.GetOutputs().Contains(broadphasePart2))
                        {
                            BotControllers.ConnectNodes(broadphasePart, broadphasePart2, connectionPoint);
                            BotControllers.ConnectNodes(broadphasePart2, broadphasePart, otherConnectionPoint);
                        }
                    }
                    else if (!this.mVisitedComponents.Contains(broadphasePart2))
                    {
                        this.mVisitedComponents.Add(broadphasePart2);
                        connectedStructures.Enqueue(broadphasePart2);
                    }
                }
                i++;
            }
        }
    }

    /// <summary>
    /// Rotates the connection point into the block's orientation and probes the cell beyond it. A
    /// block at (3,0,0) with identity orientation, direction (1,0,0) and zero offset probes
    /// (4,0,0). The block found counts only if it has a point facing back along -direction;
    /// otherwise both results are null.
    /// </summary>
    private Block FindIntersectingBroadphasePart(GraphNode node, ConnectionPoint connectionPoint, out ConnectionPoint otherConnectionPoint)
    {
        Block cube = node.GetNodeData();
        if (cube.HasConnectionPoint(Quaternion.identity, connectionPoint.direction, connectionPoint.offset))
        {
            Quaternion rotation = CubeCellState.GetOrientation(cube.Orientation);
            Vector3 direction = rotation * connectionPoint.direction;
            Vector3 offset = rotation * connectionPoint.offset;
            Vector3 position = cube.position.ToVector3() + direction + offset;
            CubeCell cell = this.CubeProvider.GetCubeEntry(new Byte3(position));
            if (cell != null)
            {
                Transform cellTransform = cell.GetGameObject().transform;
                Vector3 cellPosition = GridConversion.ToCellIndex(cellTransform.position, TargetType.Player).ToVector3();
                // Converts the probe point into the neighbour's local frame by offsetting from its
                // cell index and undoing its rotation.
                Vector3 localPosition = Quaternion.Inverse(cellTransform.rotation) * (position - cellPosition);
                Block otherCube = cell.GetBlock();
                if (CubeExtensions.FindConnectionPointFacing(otherCube.GetPersistentCubeData(), CubeCellState.GetOrientation(otherCube.Orientation), -direction, localPosition, out otherConnectionPoint))
                {
                    return otherCube;
                }
            }
        }
        otherConnectionPoint = null;
        return null;
    }

    /// <summary>
    /// Set of blocks with a running total of their CPU ratings from ConfigProvider.
    /// </summary>
    private sealed class CubeGroup
    {
        public uint totalWeight;
        private readonly ConfigProvider mWeightProvider;
        public readonly HashSet<Block> cubes = new HashSet<Block>();

        public CubeGroup(ConfigProvider weightProvider)
        {
            this.mWeightProvider = weightProvider;
        }

        /// <summary>
        /// The weight changes only when the set actually changes, so adding or removing the same
        /// block twice does not count twice.
        /// </summary>
        internal void AddCube(Block cube)
        {
            if (this.cubes.Add(cube))
            {
                this.totalWeight += this.mWeightProvider.GetCpuRating((CubeTypeID)cube.GetPersistentCubeData().cubeType.ID);
            }
        }

        internal void RemoveCube(Block cube)
        {
            if (this.cubes.Remove(cube))
            {
                this.totalWeight -= this.mWeightProvider.GetCpuRating((CubeTypeID)cube.GetPersistentCubeData().cubeType.ID);
            }
        }

        /// <summary>
        /// This subtracts: the other group's blocks and weight leave this group. The total stays
        /// right only if every block of other was in this group.
        /// </summary>
        internal void MergeFrom(CubeGroup other)
        {
            this.cubes.ExceptWith(other.cubes);
            this.totalWeight -= other.totalWeight;
        }
    }
}
