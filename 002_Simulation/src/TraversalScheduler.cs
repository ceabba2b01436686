/*
 * Spreads a damage budget across connected blocks in breadth-first order and records one hit per
 * damaged node. It uses each graph node's isSelected flag as a visited mark. The call clears that
 * flag on every visited node before returning, so the flag is ready for the next call.
 */
using Svelto.DataStructures;
using System.Collections.Generic;
using UnityEngine;

internal sealed class TraversalScheduler
{
    Queue<GraphNode> _nodesToVisit = new Queue<GraphNode>();
    FasterList<GraphNode> _visitedNodes = new FasterList<GraphNode>();

    /// <summary>
    /// Starts from the first block the set enumerates. Each visited node takes the lesser of its
    /// remaining health (health minus pendingDamage) and the budget still left. For example, with
    /// maxDamage 100, a start node at health 60 takes 60, and a neighbour at health 50 with 10
    /// pending takes 40, ending the loop. Hits are appended to the list, and pendingDamage is not
    /// changed here.
    /// </summary>
    public void BuildBatches(int shooterId, int maxDamage, List<HitTarget> hits, HashSet<Block> blocks)
    {
        Block firstBlock;

        // An empty block set returns at once and adds no hits.
        using (HashSet<Block>.Enumerator enumerator = blocks.GetEnumerator())
        {
            if (enumerator.MoveNext() == false)
                return;

            firstBlock = enumerator.Current;
        }

        GraphNode startNode = firstBlock.GetGraphNode();

        // Clears the shared buffers, which are reused across calls.
        _nodesToVisit.Clear();
        _visitedNodes.Clear();

        startNode.isSelected = true;
        _nodesToVisit.Enqueue(startNode);
        _visitedNodes.Add(startNode);

        int assignedDamage = 0;

        // Stops as soon as the budget is fully assigned or no nodes remain to visit.
        while (_nodesToVisit.Count > 0 && assignedDamage < maxDamage)
        {
            GraphNode node = _nodesToVisit.Dequeue();

            // A node whose pending damage already meets its health gives zero or less, so it
            // records no hit but still expands its neighbours.
            int damage = node.GetNodeData().health - node.GetNodeData().pendingDamage;
            damage = Mathf.Min(damage, maxDamage - assignedDamage);

            if (damage > 0)
            {
                assignedDamage += damage;

                HitTarget hit = new HitTarget();
                hit.damage = damage;
                hit.targetId = node.GetNodeData().id;
                hit.shooterId = shooterId;
                hits.Add(hit);
            }

            FasterList<GraphNode> inputs = node.GetInputs();

            // Walks the inputs from last to first, so the last input is queued first.
            for (int i = inputs.Count - 1; i >= 0; i--)
            {
                GraphNode neighbour = inputs[i];
                // A neighbour whose health equals pendingDamage is skipped entirely, and nothing
                // is traversed through it.
                bool isDepleted = neighbour.GetNodeData().health == neighbour.GetNodeData().pendingDamage;

                if (!neighbour.isSelected && !isDepleted)
                {
                    neighbour.isSelected = true;
                    _nodesToVisit.Enqueue(neighbour);
                    _visitedNodes.Add(neighbour);
                }
            }

            // When the connected region is exhausted, the next unselected block in the set is
            // seeded. This lets disconnected parts of the set share the remaining budget; once
            // every block is selected the queue stays empty and the loop ends.
            if (_nodesToVisit.Count == 0)
            {
                foreach (Block block in blocks)
                {
                    if (!block.GetGraphNode().isSelected)
                    {
                        GraphNode nextNode = block.GetGraphNode();
                        nextNode.isSelected = true;
                        _nodesToVisit.Enqueue(nextNode);
                        _visitedNodes.Add(nextNode);
                        break;
                    }
                }
            }
        }

        // Resets the flags on every node marked during this call, including neighbours outside the
        // block set.
        for (int i = _visitedNodes.Count - 1; i >= 0; i--)
        {
            _visitedNodes[i].isSelected = false;
        }
    }
}
