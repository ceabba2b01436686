using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class GraphNode
{
    public bool isMarked;
    public bool isSelected;

    Block _data;
    GraphNode _parent;
    int _depth;
    readonly FasterList<GraphNode> _outputs = new FasterList<GraphNode>();
    readonly FasterList<GraphNode> _inputs = new FasterList<GraphNode>();
    readonly Dictionary<GraphNode, ConnectionPoint> _connectionPoints = new Dictionary<GraphNode, ConnectionPoint>();

    public Block GetNodeData()
    {
        return _data;
    }

    public void SetNodeData(Block data)
    {
        _data = data;
    }

    public void SetParent(GraphNode parent)
    {
        _parent = parent;
        _depth = parent == null ? 0 : parent._depth + 1;
    }

    public GraphNode GetParent()
    {
        return _parent;
    }

    public int GetDepth()
    {
        return _depth;
    }

    public void AddOutput(GraphNode node, ConnectionPoint connectionPoint = null)
    {
        if (!_outputs.Contains(node))
        {
            _outputs.Add(node);
            node._inputs.Add(this);
        }
        if (connectionPoint != null)
            _connectionPoints[node] = connectionPoint;
    }

    public void DisconnectOutputs()
    {
        for (int i = 0; i < _outputs.Count; i++)
        {
            _outputs[i]._inputs.Remove(this);
            _outputs[i]._connectionPoints.Remove(this);
        }
        _outputs.Clear();
        _connectionPoints.Clear();
    }

    public void DisconnectInputs()
    {
        for (int i = 0; i < _inputs.Count; i++)
        {
            _inputs[i]._outputs.Remove(this);
            _inputs[i]._connectionPoints.Remove(this);
        }
        _inputs.Clear();
    }

    public FasterList<GraphNode> GetOutputs()
    {
        return _outputs;
    }

    public FasterList<GraphNode> GetInputs()
    {
        return _inputs;
    }

    public List<ConnectionPoint> GetConnectionPoints()
    {
        return _data.GetPersistentCubeData().GetConnectionPoints();
    }

    public ConnectionPoint GetConnectionPoint(GraphNode output)
    {
        ConnectionPoint connectionPoint;
        _connectionPoints.TryGetValue(output, out connectionPoint);
        return connectionPoint;
    }
}
