/*
 * Spreads hit damage across connected blocks. DistributeAmount applies one hit to one block and
 * hands registered spread listeners a shared SpreadContext; they add to its Consumed count, which
 * is then taken off the block's own damage. CalculateSpreadMap turns an amount into a budget and
 * walks the block graph breadth-first from the hit block. It spends the budget on each reachable
 * destructible block's bonus health and then its health, recording each block's remaining total in
 * a map, and BuildSpreadResults turns that map into HitTarget entries. The traversal collections
 * are instance fields, reused and cleared on every call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

sealed class CubeSpreader
{
    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose delegates.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddSpreadListener(Action<int, Block, SpreadContext> listener)
    {
        m_onSpread += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveSpreadListener(Action<int, Block, SpreadContext> listener)
    {
        m_onSpread -= listener;
    }

    [Inject]
    public ConfigProvider CubeTypeProvider { private get; set; }

    public void DistributeAmount(ref HitTarget hit, Block block, float factor, int limit)
    {
        int amount = hit.damage;

        if (hit.isLethal)
        {
            // A lethal hit removes all remaining health and skips the spread listeners entirely.
            amount = block.health;
        }
        else
        {
            // The context is reset for each hit, so Consumed only reflects what listeners report
            // for this hit.
            m_context.Available = amount;
            m_context.Limit = limit;
            m_context.Factor = factor;
            m_context.Consumed = 0;

            if (block.spreadLinks > 0)
            {
                // The default empty delegate keeps this call valid when no listener has been
                // added.
                m_onSpread(hit.shooterId, block, m_context);
            }

            // Non-lethal damage always leaves at least one health: with health 50, damage 80 and
            // 20 consumed, amount is min(60, 49) = 49 and health ends at 1.
            int maxAmount = Mathf.Max(block.health - 1, 0);
            amount = Mathf.Min(amount - m_context.Consumed, maxAmount);
        }

        block.damageTaken += amount;
        block.health -= amount;
    }

    internal int CalculateSpread(Block block, int budget, DamageStats stats, ref Dictionary<Block, int> spreadMap)
    {
        // An indestructible source spends nothing and leaves the map untouched.
        if (CubeTypeProvider.IsIndestructible(block.GetPersistentCubeData().cubeType.ID))
        {
            return 0;
        }

        int spent = 0;

        m_processed.Clear();
        m_toVisit.Clear();
        m_visited.Clear();

        m_toVisit.Enqueue(block);
        m_visited.Add(block);

        Spread(budget, ref spent, ref spreadMap, stats);

        return spent;
    }

    internal Dictionary<Block, int> CalculateSpreadMap(Block block, int amount, DamageStats stats)
    {
        m_spreadMap.Clear();

        // For example, spread factor 0.25, multiplier 1 and amount 10 give a budget of ceil(2.5) =
        // 3.
        int budget = Mathf.CeilToInt(stats.GetSpreadFactor() * stats.GetSpreadMultiplier() * amount);
        CalculateSpread(block, budget, stats, ref m_spreadMap);

        // The returned dictionary is the shared field and is cleared by the next call, so callers
        // must finish with it first.
        return m_spreadMap;
    }

    bool Spread(int budget, ref int spent, ref Dictionary<Block, int> spreadMap, DamageStats stats)
    {
        while (m_toVisit.Count > 0)
        {
            if (spent >= budget)
            {
                return false;
            }

            Block block = m_toVisit.Dequeue();

            // Blocks already at or below minHealth, or already drained to zero in the map, are
            // marked processed so nothing is spent on them, but their neighbours are still
            // explored.
            if (block.minHealth >= block.health + block.bonusHealth || spreadMap.ContainsKey(block) && spreadMap[block] <= 0)
            {
                m_processed.Add(block);
            }

            if (!m_processed.Contains(block))
            {
                SpendOnBlock(block, budget, ref spent, ref spreadMap, stats);
                m_processed.Add(block);

                if (spent >= budget)
                {
                    return false;
                }
            }

            FasterList<GraphNode> neighbours = block.GetGraphNode().GetOutputs();

            m_neighbourOrder.Clear();
            for (int i = 0; i < neighbours.Count; i++)
            {
                m_neighbourOrder.Add(i);
            }

            // Shuffling the neighbour indices makes the order in which neighbours are reached, and
            // so which of them get budget first, random.
            m_neighbourOrder.Shuffle();

            for (int i = 0; i < m_neighbourOrder.Count; i++)
            {
                Block neighbour = neighbours[m_neighbourOrder[i]].GetNodeData();

                // Indestructible neighbours are marked visited so they are never queued and the
                // spread does not pass through them.
                if (CubeTypeProvider.IsIndestructible(neighbour.GetPersistentCubeData().cubeType.ID))
                {
                    m_visited.Add(neighbour);
                }

                // m_visited keeps a block from being queued twice when several neighbours lead to
                // it.
                if (!m_visited.Contains(neighbour))
                {
                    m_visited.Add(neighbour);
                    m_toVisit.Enqueue(neighbour);
                }
            }
        }

        return true;
    }

    internal void BuildSpreadResults(int sourceId, Dictionary<Block, int> spreadMap, ref List<HitTarget> results)
    {
        foreach (var entry in spreadMap)
        {
            HitTarget hit = SlotStateFactory.CreateSlotState(sourceId, entry.Key, entry.Value);
            results.Add(hit);
        }
    }

    void SpendOnBlock(Block block, int budget, ref int spent, ref Dictionary<Block, int> spreadMap, DamageStats stats)
    {
        int total;
        int remaining = budget - spent;

        // A block already in the map continues from its recorded remaining total; otherwise it
        // starts from health plus bonus health.
        if (!spreadMap.TryGetValue(block, out total))
        {
            total = block.health + block.bonusHealth;
        }

        int available = total - block.minHealth;
        int bonusAvailable = available - block.health;

        int bonusTaken = 0;
        int bonusCost = 0;
        SpendBonus(ref bonusAvailable, ref available, ref remaining, ref bonusTaken, ref bonusCost, stats);

        int healthTaken = 0;
        int healthCost = 0;
        SpendHealth(available, remaining, ref healthTaken, ref healthCost, block, stats);

        spent += bonusCost + healthCost;
        // Example with health 20, bonus 10, minHealth 0, 25 budget left and no modifiers: total is
        // 30, bonus takes 10, health takes 15, spent rises by 25 and the map stores 5.
        spreadMap[block] = total - bonusTaken - healthTaken;
    }

    void SpendBonus(ref int bonusAvailable, ref int available, ref int remaining, ref int taken, ref int cost, DamageStats stats)
    {
        if (bonusAvailable > 0)
        {
            if (stats.GetBonusModifier() > 0f)
            {
                // A positive bonus modifier scales how much bonus one budget point removes:
                // modifier 2 with 5 remaining takes up to 10 and costs ceil(10 / 2) = 5.
                taken = Mathf.Min(bonusAvailable, Mathf.CeilToInt(remaining * stats.GetBonusModifier()));
                cost = Mathf.CeilToInt(taken / stats.GetBonusModifier());
            }
            else
            {
                taken = Mathf.Min(bonusAvailable, remaining);
                cost = taken;
            }

            bonusAvailable -= taken;
            available -= taken;
            remaining -= cost;
        }
    }

    void SpendHealth(int available, int remaining, ref int taken, ref int cost, Block block, DamageStats stats)
    {
        // Protonium cubes use their own modifier the same way: modifier 0.5 with 10 remaining
        // takes ceil(5) = 5 health and costs ceil(5 / 0.5) = 10.
        if (block.GetPersistentCubeData().protoniumCube && stats.GetProtoniumModifier() > 0f)
        {
            taken = Mathf.Min(available, Mathf.CeilToInt(remaining * stats.GetProtoniumModifier()));
            cost = Mathf.CeilToInt(taken / stats.GetProtoniumModifier());
        }
        else
        {
            taken = Mathf.Min(available, remaining);
            cost = taken;
        }
    }

    internal sealed class SpreadContext
    {
        public int Consumed;
        public int Available;
        public int Limit;
        public float Factor;
    }

    SpreadContext m_context = new SpreadContext();

    Queue<Block> m_toVisit = new Queue<Block>(100);

    HashSet<Block> m_processed = new HashSet<Block>();

    HashSet<Block> m_visited = new HashSet<Block>();

    Dictionary<Block, int> m_spreadMap = new Dictionary<Block, int>(100);

    FasterList<int> m_neighbourOrder = new FasterList<int>(12);

    Action<int, Block, SpreadContext> m_onSpread = (sourceId, block, context) => { };
}
