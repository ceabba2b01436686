/*
 * Chooses which blocks of a target can be hit. A cost calculator filters the available blocks and
 * fills area triples. Non-player targets get the filtered list directly. For players, the area
 * whose value is highest and above a remaining total is picked. The result is then rebuilt from
 * unmarked active blocks, every other area's blocks, and a breadth-first selection from the picked
 * area's first node. isMarked flags on graph nodes persist across calls and decide which blocks
 * are added and where traversal stops.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class SelectionPlanner : IInjectionListener
{
    private CubeCostCalculator _costCalculator;
    /// <summary>
    /// Filled by FilterTargets as triples of start index, count and value into the filtered list.
    /// </summary>
    private FasterList<uint> _enableAreaIndex = new FasterList<uint>();
    private FasterList<Block> _validTags = new FasterList<Block>();
    private Queue<GraphNode> _bfsQue = new Queue<GraphNode>();
    private FasterList<GraphNode> _bfsProcessed = new FasterList<GraphNode>();

    void IInjectionListener.OnDependenciesInjected()
    {
        // CostTable arrives by property injection, so the calculator is built here.
        _costCalculator = new CubeCostCalculator(CostTable);
    }

    [Inject]
    internal TargetHandlerRegistry Grid { private get; set; }

    [Inject]
    internal ConfigProvider CostTable { private get; set; }

    [Inject]
    internal CubeStatistics Budget { private get; set; }

    internal FasterList<Block> SelectTargets(TargetType targetType, int targetId, int statisticsId, FasterList<Block> targetsAvailable)
    {
        _enableAreaIndex.Clear();

        bool isShortcutProceeded = false;
        var validTags = _costCalculator.FilterTargets(targetsAvailable, _enableAreaIndex, ref isShortcutProceeded);
        if (targetType != TargetType.Player)
            return validTags;

        // With the shortcut, the threshold stays 0. Otherwise it is the current statistic minus
        // the ratings of available and filtered blocks; for example, 100 − 30 − 20 = 50.
        uint totalRemaining = 0;
        CubeWorld cubeWorld = Grid.Get(targetType, targetId);
        if (!isShortcutProceeded)
        {
            totalRemaining = Budget.GetCurrentValue(statisticsId);
            RecountTotalHpByTags(ref totalRemaining, targetsAvailable, validTags);
        }
        var maxHpShieldIndex = totalRemaining;

        int targetNodeIndex = -1;
        int i;
        // Steps through triples and keeps the one with the largest value above the threshold. With
        // [0,2,40, 2,3,70] and a threshold of 50, the second triple (index 3) wins.
        for (i = 0; i < _enableAreaIndex.Count; i += 3)
        {
            if (_enableAreaIndex[i + 2] > maxHpShieldIndex)
            {
                maxHpShieldIndex = _enableAreaIndex[i + 2];
                targetNodeIndex = i;
            }
        }

        if (targetNodeIndex == -1)
            return validTags;

        HashSet<Block> tags = cubeWorld.GetActiveBlocks();
        _validTags.Clear();

        // Each active block not yet marked is added and then marked, so it is not added again on
        // later calls.
        if (!isShortcutProceeded)
        {
            HashSet<Block>.Enumerator tagIt = tags.GetEnumerator();
            while (tagIt.MoveNext())
            {
                Block targetTag = tagIt.Current;
                if (!targetTag.GetGraphNode().isMarked)
                {
                    _validTags.Add(targetTag);
                    targetTag.GetGraphNode().isMarked = true;
                }
            }
        }

        for (i = 0; i < _enableAreaIndex.Count; i += 3)
        {
            uint startIndex = _enableAreaIndex[i];
            uint endLimit = startIndex + _enableAreaIndex[i + 1];
            // Areas other than the picked one are copied over unchanged.
            if (i != targetNodeIndex)
            {
                for (var j = startIndex; j < endLimit; j++)
                    _validTags.Add(validTags[(int)j]);
                continue;
            }

            // The picked area is unmarked so the breadth-first walk can enter it.
            for (var j = startIndex; j < endLimit; j++)
                validTags[(int)j].GetGraphNode().isMarked = false;

            if (!isShortcutProceeded)
                MarkConnectedNodes(validTags[(int)_enableAreaIndex[i]].GetGraphNode());
        }

        // Returns the shared _validTags field, so the next call overwrites the list a caller
        // holds.
        return _validTags;
    }

    private void RecountTotalHpByTags(ref uint totalHp, FasterList<Block> availableAbstract, FasterList<Block> validTags)
    {
        int i;
        for (i = 0; i < availableAbstract.Count; i++)
            totalHp -= CostTable.GetCpuRating(availableAbstract[i].GetPersistentCubeData().cubeType);

        for (i = 0; i < validTags.Count; i++)
            totalHp -= CostTable.GetCpuRating(validTags[i].GetPersistentCubeData().cubeType);
    }

    /// <summary>
    /// Breadth-first walk over output links that sets parent links and stops at marked nodes.
    /// isSelected serves as the visited flag and is cleared afterwards, while the parent links
    /// remain.
    /// </summary>
    private void MarkConnectedNodes(GraphNode startNode)
    {
        startNode.SetParent(null);
        startNode.isSelected = true;
        _bfsQue.Enqueue(startNode);
        _bfsProcessed.Add(startNode);

        int k;
        while (_bfsQue.Count > 0)
        {
            GraphNode currentNode = _bfsQue.Dequeue();
            FasterList<GraphNode> connectedNodes = currentNode.GetOutputs();
            for (k = connectedNodes.Count - 1; k >= 0; k--)
            {
                GraphNode nextNode = connectedNodes[k];
                if (!nextNode.isSelected && !nextNode.isMarked)
                {
                    nextNode.isSelected = true;
                    nextNode.SetParent(currentNode);
                    _bfsQue.Enqueue(nextNode);
                    _bfsProcessed.Add(nextNode);
                }
            }
        }

        for (k = _bfsProcessed.Count - 1; k >= 0; k--)
            _bfsProcessed[k].isSelected = false;

        _bfsProcessed.Clear();
    }

    private uint SumCubeCosts(CubeWorld cubeWorld)
    {
        uint total = 0;
        foreach (Block block in cubeWorld.GetActiveBlocks())
            total += CostTable.GetCpuRating(block.GetPersistentCubeData().cubeType);

        return total;
    }
}
