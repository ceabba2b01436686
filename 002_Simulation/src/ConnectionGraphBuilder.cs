/*
 * Collects pairwise connections between numbered items and turns them into a single owner for a
 * physics proxy. Each id's BoundsEntry is built once, on first use, from its collider candidates.
 * Each unordered pair gets one GraphEdge, held both in a dictionary (for duplicate checks) and in
 * an ordered tree. Build drains the tree from its minimum, wrapping each edge in a FaceGroup whose
 * callbacks may put edges back or evict them. Build nulls the dictionary, so AddConnection must
 * not be called afterwards.
 */
using System;
using System.Collections.Generic;

internal sealed class ConnectionGraphBuilder
{
    public ConnectionGraphBuilder(BoxColliderPool colliderPool)
    {
        this.m_FitnessTree = new LeftLeaningKeyedRedBlackTree<GraphEdge>();
        this.cuboidsDimensions = new Dictionary<int, BoundsEntry>();
        this.m_FitnessDictionary = new Dictionary<long, GraphEdge>();
        this.m_ColliderPool = colliderPool;
        this.m_BoundsHolder = new BoundsHolder();
    }

    /// <summary>
    /// Orders the pair so the larger id sits in the high 32 bits. For example, (3,7) and (7,3) both
    /// give (7&lt;&lt;32)|3.
    /// </summary>
    private long generateKey(int id1, int id2)
    {
        long i_Key1 = (long) id1;
        long i_Key2 = (long) id2;
        if (id1 < id2)
        {
            i_Key1 = (long) id2;
            i_Key2 = (long) id1;
        }
        return i_Key1 << 32 | i_Key2;
    }

    public void AddConnection(int id1, ColliderInfo[] candidatesA, int id2, ColliderInfo[] candidatesB)
    {
        long key = this.generateKey(id1, id2);
        // A repeated pair, in either order, is ignored, even if its candidate arrays differ.
        if (this.m_FitnessDictionary.ContainsKey(key))
            return;
        BoundsEntry dimensions1;
        
        // The candidates for an already-known id are ignored; its first BoundsEntry is kept.
        if (!this.cuboidsDimensions.TryGetValue(id1, out dimensions1))
        {
            dimensions1 = new BoundsEntry(candidatesA);
            this.m_BoundsHolder.Bounds.Encapsulate(dimensions1.GetBounds());
            this.cuboidsDimensions[id1] = dimensions1;
        }
        
        BoundsEntry dimensions2;
        
        if (!this.cuboidsDimensions.TryGetValue(id2, out dimensions2))
        {
            dimensions2 = new BoundsEntry(candidatesB);
            this.m_BoundsHolder.Bounds.Encapsulate(dimensions2.GetBounds());
            this.cuboidsDimensions[id2] = dimensions2;
        }
        
        // Every edge receives the same BoundsHolder instance.
        GraphEdge fitness = new GraphEdge(dimensions1, dimensions2, this.m_BoundsHolder);
        this.m_FitnessDictionary[key] = fitness;
        this.m_FitnessTree.Add(fitness);
        // Each entry records every edge it takes part in.
        dimensions1.AddCombination(fitness);
        dimensions2.AddCombination(fitness);
    }

    private void CullInvalidMatches(List<BodyOwner> packedFitnesses)
    {
        this.m_FitnessDictionary = null;
        while (this.m_FitnessTree.Count > 0)
        {
            // The edge is removed before its FaceGroup is built, so the callbacks see the tree
            // without it.
            GraphEdge fitness = this.m_FitnessTree.MinimumKey;
            this.m_FitnessTree.Remove(fitness);
            // The first callback re-queues an edge. The second removes one and throws if it is
            // absent from the tree.
            FaceGroup p = new FaceGroup(fitness, (GraphEdge f) =>
            {
                this.m_FitnessTree.Add(f);
            }, (GraphEdge f) =>
            {
                this.EvictFitness(f);
            }
            );

            // Only groups left with no faces are collected.
            if (p.GetFaces().Count == 0)
                packedFitnesses.Add((BodyOwner)p);
        }
    }

    public PhysicsProxyBuilder Build()
    {
        List<BodyOwner> packedFitnesses = new List<BodyOwner>();
        this.CullInvalidMatches(packedFitnesses);
        
        BodyOwner bodyOwner;
        
        // Exactly one surviving group becomes the owner; none or several give null.
        if (packedFitnesses.Count == 1)
        {
            BodyOwner key = packedFitnesses[0];
            bodyOwner = key;
        }
        else
            bodyOwner = null;
        
        return new PhysicsProxyBuilder(bodyOwner, this.cuboidsDimensions, this.m_ColliderPool);
    }

    private void EvictFitness(GraphEdge f)
    {
        if (!this.m_FitnessTree.Remove(f))
            throw new Exception(ObfuscatedStrings.GetString(1517138867));
    }

    private LeftLeaningKeyedRedBlackTree<GraphEdge> m_FitnessTree;
    private Dictionary<int, BoundsEntry> cuboidsDimensions;
    private BoundsHolder m_BoundsHolder;
    private Dictionary<long, GraphEdge> m_FitnessDictionary;
    private BoxColliderPool m_ColliderPool;
}
