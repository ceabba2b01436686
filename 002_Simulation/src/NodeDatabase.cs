using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ECS;

internal sealed class NodeDatabase : IEngineNodeDB
{
    internal NodeDatabase(Dictionary<Type, FasterList<INode>> groupedNodes,
                          Dictionary<Type, Dictionary<int, INode>> indexedNodes,
                          Dictionary<Type, FasterList<INode>> groupedNodesInGroups)
    {
        _groupedNodes = groupedNodes;
        _indexedNodes = indexedNodes;
        _groupedNodesInGroups = groupedNodesInGroups;
    }

    public FasterReadOnlyListCast<INode, T> QueryNodes<T>() where T : INode
    {
        var type = typeof (T);
        //this may happen for two reasons mainly: a wrong node is being used in the engines or an entity with 
        //such node hasn't been submitted. The second case will obviosly fix itself
        if (_groupedNodes.ContainsKey(type) == false)
            return  CreateEmptyList<T>();

        return new FasterReadOnlyListCast<INode, T>(_groupedNodes[type]);
    }

    public ReadOnlyDictionary<int, INode> QueryIndexableNodes<T>() where T : INode
    {
        var type = typeof (T);
        //this may happen for two reasons mainly: a wrong node is being used in the engines or an entity with 
        //such node hasn't been submitted. The second case will obviously fix itself
        if (_indexedNodes.ContainsKey(type) == false)
            return _DEFAULTINDEXEDNODE;

        return new ReadOnlyDictionary<int, INode>(_indexedNodes[type]);
    }

    public T QueryNodeFromGroup<T>(int groupID) where T : INode
    {
        return QueryNode<T>(groupID);
    }

    public bool QueryNodeFromGroup<T>(int groupID, out T entity) where T : INode
    {
        return QueryNode<T>(groupID, out entity);
    }

    public FasterReadOnlyListCast<INode, T> QueryNodesFromGroups<T>() where T : INode
    {
        var type = typeof(T);
        //this may happen for two reasons mainly: a wrong node is being used in the engines or an entity with 
        //such node hasn't been submitted. The second case will obviosly fix itself
        if (_groupedNodesInGroups.ContainsKey(type) == false)
            return CreateEmptyList<T>();

        return new FasterReadOnlyListCast<INode, T>(_groupedNodesInGroups[type]);
    }
    
    public bool QueryNode<T>(int groupID, out T item) where T : INode
    {
        var type  = typeof(T);
        INode  node;
        Dictionary<int, INode> nodes;
        if (_indexedNodes.TryGetValue(type, out nodes) == true)
            if (nodes.TryGetValue(groupID, out node) == true)
            {
                item = (T) node;
                return true;
            }

        item = default(T);
        return false;
    }

    public T QueryNode<T>(int groupID) where T : INode
    {
        var type  = typeof(T);
        INode  node;
        Dictionary<int, INode> nodes;
        if (_indexedNodes.TryGetValue(type, out nodes) == true)
            if (nodes.TryGetValue(groupID, out node) == true)
                return (T) node;

        throw new Exception("Computer not found!");
    }

    static FasterReadOnlyListCast<INode, T> CreateEmptyList<T>() where T : INode
    {
        return new FasterReadOnlyListCast<INode, T>(FasterReadOnlyListCast<INode, T>.DefaultList);
    }

    static readonly ReadOnlyDictionary<int, INode> _DEFAULTINDEXEDNODE = new ReadOnlyDictionary<int, INode>(new Dictionary<int, INode>());

    readonly Dictionary<Type, FasterList<INode>> _groupedNodes;
    readonly Dictionary<Type, Dictionary<int, INode>> _indexedNodes;
    readonly Dictionary<Type, FasterList<INode>> _groupedNodesInGroups;
}
