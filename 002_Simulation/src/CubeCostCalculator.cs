using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class CubeCostCalculator
{
    public CubeCostCalculator(ConfigProvider costProvider)
    {
        _costProvider = costProvider;
    }

    public FasterList<Block> FindDisconnectedCubes(Block removedCube, FasterList<uint> groupIndices)
    {
        _removedNodes.Clear();
        _removedNodes.Add(removedCube.GetGraphNode());
        CollectDisconnectedGroups(groupIndices);
        return _disconnectedCubes;
    }

    public FasterList<Block> FilterTargets(FasterList<Block> targets, FasterList<uint> groupIndices, ref bool rootRemoved)
    {
        _removedNodes.Clear();
        rootRemoved = false;
        for (int i = 0; i < targets.Count; i++)
        {
            GraphNode node = targets[i].GetGraphNode();
            _removedNodes.Add(node);
            if (node.GetParent() == null)
            {
                rootRemoved = true;
            }
        }
        CollectDisconnectedGroups(groupIndices);
        return _disconnectedCubes;
    }

    private void CollectDisconnectedGroups(FasterList<uint> groupIndices)
    {
        _disconnectedCubes.Clear();
        foreach (GraphNode removedNode in _removedNodes)
        {
            FasterList<GraphNode> neighbours = removedNode.GetOutputs();
            for (int i = 0; i < neighbours.Count; i++)
            {
                GraphNode neighbour = neighbours[i];
                if (!neighbour.isSelected && !_removedNodes.Contains(neighbour))
                {
                    VisitGroup(neighbour, groupIndices);
                }
            }
        }
        for (int i = 0; i < _visitedNodes.Count; i++)
        {
            _visitedNodes[i].isSelected = false;
        }
        _visitedNodes.Clear();
    }

    private void VisitGroup(GraphNode startNode, FasterList<uint> groupIndices)
    {
        _groupNodes.Clear();
        bool rooted = false;
        startNode.isSelected = true;
        _visitedNodes.Add(startNode);
        _groupNodes.Add(startNode);
        for (int index = 0; index < _groupNodes.Count; index++)
        {
            GraphNode node = _groupNodes[index];
            if (node.GetParent() == null)
            {
                rooted = true;
            }
            FasterList<GraphNode> outputs = node.GetOutputs();
            for (int i = 0; i < outputs.Count; i++)
            {
                GraphNode output = outputs[i];
                if (!output.isSelected && !_removedNodes.Contains(output))
                {
                    output.isSelected = true;
                    _visitedNodes.Add(output);
                    _groupNodes.Add(output);
                }
            }
        }
        if (rooted)
        {
            return;
        }
        uint startIndex = (uint)_disconnectedCubes.Count;
        uint groupCost = 0;
        for (int i = 0; i < _groupNodes.Count; i++)
        {
            GraphNode node = _groupNodes[i];
            Block cube = node.GetNodeData();
            node.isMarked = true;
            _disconnectedCubes.Add(cube);
            groupCost += _costProvider.GetCpuRating(cube.GetPersistentCubeData().cubeType);
        }
        groupIndices.Add(startIndex);
        groupIndices.Add((uint)_groupNodes.Count);
        groupIndices.Add(groupCost);
    }

    private readonly ConfigProvider _costProvider;

    private readonly HashSet<GraphNode> _removedNodes = new HashSet<GraphNode>();

    private readonly FasterList<Block> _disconnectedCubes = new FasterList<Block>();

    private readonly FasterList<GraphNode> _groupNodes = new FasterList<GraphNode>();

    private readonly FasterList<GraphNode> _visitedNodes = new FasterList<GraphNode>();
}
