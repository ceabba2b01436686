using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class GridMover : IInjectionListener
{
    private FasterList<Block> __registeredObjects = new FasterList<Block>();
    private FasterList<GameObject> __registeredGameObjectsVisual = new FasterList<GameObject>();

    private Action<Int3> __onAddAction = (x) => { };
    private Action<HashSet<Block>> __onAddActionFitOutline = (x) => { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMovedListener(Action<Int3> callback)
    {
        __onAddAction += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMovedListener(Action<Int3> callback)
    {
        __onAddAction -= callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddBlocksListener(Action<HashSet<Block>> callback)
    {
        __onAddActionFitOutline += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveBlocksListener(Action<HashSet<Block>> callback)
    {
        __onAddActionFitOutline -= callback;
    }

    void IInjectionListener.OnDependenciesInjected() { }

    [Inject]
    public CubeWorld WorldGrid { private get; set; }

    [Inject]
    public BlockPool BlockPool { private get; set; }

    [Inject]
    public BlockRules BlockRules { private get; set; }

    /**
     * <summary>
     * Checks if every block has a free cell to move to
     * </summary>
     * <param name="gridSpace">Int3 which indicates directions in which blocks are to be moved</param>
     */
    public bool AllCellsFree(HashSet<Block> fitOutline, Int3 gridSpace)
    {
        foreach (var mech in fitOutline)
        {
            Int3 targetIndex = (Int3)(mech.position) + gridSpace;
            if (WorldGrid.HasCube(targetIndex))
            {
                return false;
            }
        }

        return true;
    }

    /**
     * <summary>
     * Shifts all given blocks in direction. Blocks whose target cell is not free are released instead.
     * </summary>
     * <param name="fitOutline">Set of blocks to move</param>
     * <param name="gridSpace">Int3 which indicates directions in which blocks are to be moved</param>
     */
    public void MoveBlocks(HashSet<Block> fitOutline, Int3 gridSpace)
    {
        __registeredObjects.Clear();

        //old objects to delete
        List<Block> fitOutlineRemoveBypass = new List<Block>();

        foreach (var mech in fitOutline)
        {
            Int3 targetIndex = (Int3)(mech.position) + gridSpace;
            if (WorldGrid.HasCube(targetIndex))
            {
                fitOutlineRemoveBypass.Add(mech);
                continue;
            }
            __registeredObjects.Add(mech);
        }

        //remove old objects
        foreach (var mech in fitOutlineRemoveBypass)
        {
            BlockPool.DestroyCube(mech);
        }
        fitOutlineRemoveBypass = null;

        //move objects & visuals
        MoveSimulationObjectsAndVisals(gridSpace);
    }

    /**
     * <summary>
     * Does not check for free cells. Use AllCellsFree() before this.
     * Shifts all given blocks in direction.
     * </summary>
     * <param name="fitOutline">Set of blocks to move</param>
     * <param name="gridSpace">Int3 which indicates directions in which blocks are to be moved</param>
     */
    public void LoadBlocks(HashSet<Block> fitOutline, Int3 gridSpace)
    {
        __registeredObjects = new FasterList<Block>((ICollection<Block>)fitOutline);

        MoveSimulationObjectsAndVisals(gridSpace);
    }

    private void MoveSimulationObjectsAndVisals(Int3 gridSpace)
    {

        __registeredGameObjectsVisual.Clear();

        Block mech;
        int i;
        GameObject visual;

        
        Vector3 moveDirection = GridConversion.ScaleIndexByCellSize(gridSpace, TargetType.Player);
        for (i = 0; i < __registeredObjects.Count; i++)
        {
            mech = __registeredObjects[i];
            visual = WorldGrid.GetCubeObject(mech.position);

            WorldGrid.RemoveCube(mech.position);
            __registeredGameObjectsVisual.Add(visual);
        }

        for (i = 0; i < __registeredObjects.Count; i++)
        {
            mech = __registeredObjects[i];
            visual = __registeredGameObjectsVisual[i];
            mech.position = mech.position + gridSpace;
            visual.transform.position += moveDirection;

            WorldGrid.AddCube(mech.position, mech, visual);

        }

        __onAddAction(gridSpace);
        __onAddActionFitOutline(WorldGrid.GetActiveBlocks());
    }

    /**
     * <summary>
     * Checks if every block has a free cell to move to and if the cells its rules require are free or already taken in place
     * </summary>
     * <param name="fitOutline">Set of blocks to check</param>
     * <param name="gridSpace">Int3 which indicates directions in which blocks are to be moved</param>
     */
    public bool CanShiftWithRules(HashSet<Block> fitOutline, Int3 gridSpace)
    {
        if (fitOutline.Count == 0)
        {
            return false;
        }

        foreach (var mech in fitOutline)
        {
            Int3 currentIndex = (Int3)(mech.position);
            Int3 targetIndex = currentIndex + gridSpace;
            if (WorldGrid.HasCube(targetIndex))
            {
                return false;
            }

            MoveRuleResult rule = BlockRules.GetMoveRule(mech);
            if (WorldGrid.HasCube(targetIndex + rule.firstOffset) && !IsOccupied(currentIndex, rule.firstOffset))
            {
                return false;
            }

            if (WorldGrid.HasCube(targetIndex + rule.secondOffset) && !IsOccupied(currentIndex, rule.secondOffset))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsOccupied(Int3 index, Int3 offset)
    {
        return WorldGrid.HasCube(index + offset);
    }
}
