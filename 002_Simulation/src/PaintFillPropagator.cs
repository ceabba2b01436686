/*
 * Animates a flood-fill recolouring over the active blocks of a CubeWorld, one layer at a time,
 * and can fade it back. StartSpread first runs FindPaintSteps as a dry breadth-first pass to count
 * layers, then paints the start block. Each AdvanceProgress call adds frame time, and once a step
 * interval passes, AcceptStep paints the next layer of unselected neighbours and records it.
 * Blocks the graph cannot reach are painted together after a layer comes up empty. StartRoutine,
 * called while the spread still runs, stops it and restores previous colours, newest layer first.
 * Graph-node isSelected flags mark visited blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mothership;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

/// <summary>
/// Spreads a colour from a starting cube to all the cubes connected to it, one step at a time,
/// and fades the colours back afterwards.
/// </summary>
internal sealed class PaintFillPropagator
{
    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a change
    /// to the delegate field.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompletionListener(Action a)
    {
        paintFillNotificationsFinished += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompletionListener(Action a)
    {
        paintFillNotificationsFinished -= a;
    }

    /// <summary>
    /// Injected world that supplies the active blocks and the start block. Only this class reads
    /// it.
    /// </summary>
    [Inject]
    internal CubeWorld TileGraph
    {
        private get { return searchSimulationDependencies; }
        set { searchSimulationDependencies = value; }
    }

    [Inject]
    internal CubeColorManager TileScheduler
    {
        get { return robotPainterService; }
        private set { robotPainterService = value; }
    }

    /// <summary>
    /// Injected edit-mode state. StartSpread enters PaintFill, and both finishing paths here leave
    /// it: completion in AcceptStep and the end of PaintFadeWave.
    /// </summary>
    [Inject]
    internal EditModeService StateController
    {
        get { return notificationService; }
        private set { notificationService = value; }
    }

    /// <summary>
    /// True from StartSpread until the spread completes in AcceptStep or StartRoutine takes over
    /// for the fade.
    /// </summary>
    public bool IsRunning()
    {
        return sendingNotification;
    }

    private void SetRunning(bool a)
    {
        sendingNotification = a;
    }

    /// <summary>
    /// True while the fade-back coroutine runs, from StartRoutine until PaintFadeWave ends.
    /// </summary>
    public bool IsRoutineActive()
    {
        return finishedPaintFillingDisplay;
    }

    private void SetRoutineActive(bool a)
    {
        finishedPaintFillingDisplay = a;
    }

    #region Variables

    /// <summary>
    /// Progress bar sized by the step count. It steps forward once per painted layer and back once
    /// per faded layer, and it must be assigned before StartSpread.
    /// </summary>
    public PaintFillProgressView paintFillDisplay;

    /// <summary>
	/// Sending Paintfill Notifications
	/// </summary>
	private bool sendingNotification;
    private bool finishedPaintFillingDisplay;
    /// <summary>
    /// Colour index and colour applied to every painted block. The index is also compared to find
    /// blocks that already carry it.
    /// </summary>
    private byte newColourValue;
    private CubeColor color;
	/// <summary>
	/// Seconds between layers, and the time accumulated since the last layer.
	/// </summary>
	private float timeStep;
	private float timeAtStep;
    private CubeWorld searchSimulationDependencies;
    private CubeColorManager robotPainterService;
    private EditModeService notificationService;

    /// <summary>
    /// Target set, filled with all active blocks at start. The spread completes once robotsReached
    /// is at least this large.
    /// </summary>
    private HashSet<Block> notContainedInExplosion = new HashSet<Block>();
    /// <summary>
    /// Current frontier layer. It is replaced by a fresh list each step because paintFillRobots
    /// keeps the old one.
    /// </summary>
    private FasterList<Block> explodingRobots = new FasterList<Block>();
    /// <summary>
    /// Scratch lists reused across steps: neighbours collects the next layer, finalReachedRobots
    /// holds the blocks whose colour changed, and reachedRobots holds the blocks painted by
    /// FillUnreachedRobots.
    /// </summary>
    private FasterList<Block> neighbours = new FasterList<Block>();
    private FasterList<Block> reachedRobots = new FasterList<Block>();
    private FasterList<Block> finalReachedRobots = new FasterList<Block>();
    /// <summary>
    /// Layers in the order they were painted. PaintFadeWave reads them newest first to undo them.
    /// </summary>
    private FasterList<FasterList<Block>> paintFillRobots = new FasterList<FasterList<Block>>();
    /// <summary>
    /// Blocks visited so far, compared by count against notContainedInExplosion.
    /// </summary>
    private HashSet<Block> robotsReached = new HashSet<Block>();

    /// <summary>
    /// Starts as an empty delegate, so invoking it never hits null even when there are no
    /// listeners.
    /// </summary>
    private Action paintFillNotificationsFinished = delegate { };

    #endregion

    #region Methods

    /// <summary>
    /// FindPaintSteps runs before the start block is painted and clears its selection flags and
    /// sets afterwards, so the dry pass leaves no trace on the real one.
    /// </summary>
    internal void StartSpread(Byte3 aUserId_, byte aNewColourValue, CubeColor aColourToSetDown)
    {
        SetRunning(true);
        notificationService.EnterState(EditModeService.PaintStateValue.PaintFill);

        timeAtStep = 0;

        newColourValue = aNewColourValue;
        color = aColourToSetDown;

        notContainedInExplosion.Clear();
        notContainedInExplosion.UnionWith(searchSimulationDependencies.GetActiveBlocks());

        Block startingPoint = searchSimulationDependencies.GetCubeEntry(aUserId_).GetBlock();

        int numberOfSteps = FindPaintSteps(startingPoint);

        explodingRobots.Clear();
        // The old colour is saved before it is overwritten so PaintFadeWave can restore it.
        startingPoint.previousColour = startingPoint.colour;
        startingPoint.previousColourIndex = startingPoint.colourIndex;
        startingPoint.colour = aColourToSetDown;
        startingPoint.colourIndex = aNewColourValue;
        explodingRobots.Add(startingPoint);
        robotPainterService.RefreshCubeColors(explodingRobots);
        startingPoint.GetGraphNode().isSelected = true;
        robotsReached.Add(startingPoint);

        // The whole fill takes about 1.5 seconds: with 6 steps, each layer waits 0.25 s.
        // FindPaintSteps returns at least 1, so this never divides by zero.
        timeStep = 1.5f / numberOfSteps;

        paintFillDisplay.ShowProgressBar(numberOfSteps);
    }

    /// <summary>
    /// Meant to be called once per frame. At most one layer advances per call, and time left over
    /// past timeStep is dropped when the accumulator resets to 0.
    /// </summary>
    internal void AdvanceProgress()
    {
        timeAtStep += Time.deltaTime;

        if (timeAtStep > timeStep)
        {
            timeAtStep = 0;
            AcceptStep(explodingRobots);
            paintFillDisplay.StepForward();
        }
    }

    /// <summary>
    /// Does nothing unless the spread is still running. It then stops the spread and records the
    /// current frontier as the last layer before fading.
    /// </summary>
    internal void StartRoutine()
    {
        if (IsRunning())
        {
            SetRunning(false);
            SetRoutineActive(true);
            paintFillRobots.Add(explodingRobots);
            // The fade lasts about 0.25 s in total: with 5 recorded layers, each waits 0.05 s.
            float timeForAFadeIn = 0.25f / paintFillRobots.Count;

            TaskRunner.Instance.Run(PaintFadeWave(timeForAFadeIn));
        }
    }

    /// <summary>
    /// Undoes the layers newest to oldest, restoring each block's saved colour, refreshing it and
    /// waiting between layers. It then clears the selection flags and the recorded layers and
    /// leaves the PaintFill state.
    /// </summary>
    private IEnumerator PaintFadeWave(float aTimeForAFadeIn)
    {
        for (int i = paintFillRobots.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < paintFillRobots[i].Count; j++)
            {
                paintFillRobots[i][j].colourIndex = paintFillRobots[i][j].previousColourIndex;
                paintFillRobots[i][j].colour = paintFillRobots[i][j].previousColour;
            }

            robotPainterService.RefreshCubeColors(paintFillRobots[i]);
            paintFillDisplay.StepBackward();
            yield return new WaitForSecondsEnumerator(aTimeForAFadeIn);
        }

        foreach (Block reachedRobot in robotsReached)
        {
            reachedRobot.GetGraphNode().isSelected = false;
        }

        paintFillRobots.Clear();
        paintFillDisplay.ClearProgressBar();
        SetRoutineActive(false);
        notificationService.ExitState(EditModeService.PaintStateValue.PaintFill);
    }

    /// <summary>
    /// Records the layer just painted, paints the next one and checks for completion.
    /// FillUnreachedRobots is given the recorded layer, not the new frontier, so the leftover fill
    /// happens on the step whose current layer is empty.
    /// </summary>
    private void AcceptStep(FasterList<Block> aExplodingRobots)
    {
        paintFillRobots.Add(aExplodingRobots);

        explodingRobots = SendNextStep(explodingRobots);
        FillUnreachedRobots(aExplodingRobots);

        // Completion means every target block has been reached. Listeners are invoked both before
        // and after the reset, then the spread stops and leaves PaintFill.
        if (robotsReached.Count >= notContainedInExplosion.Count)
        {
            paintFillNotificationsFinished();

            foreach (Block robot in robotsReached)
            {
                robot.GetGraphNode().isSelected = false;
            }

            robotsReached.Clear();

            explodingRobots.Clear();
            paintFillRobots.Clear();
            paintFillDisplay.ClearProgressBar();
            paintFillNotificationsFinished();

            SetRunning(false);
            notificationService.ExitState(EditModeService.PaintStateValue.PaintFill);
        }
    }

    /// <summary>
    /// Gathers the unselected neighbours of every block in the layer, without duplicates, and
    /// paints them. Only those whose colour index changed are refreshed. They are then marked
    /// selected so later layers skip them. A copy is returned because neighbours is reused on the
    /// next step.
    /// </summary>
    private FasterList<Block> SendNextStep(FasterList<Block> aExplodingRobots)
    {
        neighbours.Clear();
        for (int i = 0; i < aExplodingRobots.Count; i++)
        {
            NotifyNeighbours(aExplodingRobots[i], neighbours);
        }

        RemoveSameColorFromListAmd();
        robotPainterService.RefreshCubeColors(finalReachedRobots);
        for (int i = 0; i < neighbours.Count; i++)
        {
            neighbours[i].GetGraphNode().isSelected = true;
            robotsReached.Add(neighbours[i]);
        }

        return new FasterList<Block>(neighbours);
    }

    /// <summary>
    /// Each block's current colour is saved as previous before it is painted. Blocks that already
    /// carry the new index are kept out of finalReachedRobots, so they are not refreshed.
    /// </summary>
    private void RemoveSameColorFromListAmd()
    {
        finalReachedRobots.Clear();
        for (int i = 0; i < neighbours.Count; i++)
        {
            if (neighbours[i].colourIndex != newColourValue)
            {
                finalReachedRobots.Add(neighbours[i]);
            }
            neighbours[i].previousColour = neighbours[i].colour;
            neighbours[i].previousColourIndex = neighbours[i].colourIndex;
            neighbours[i].colour = color;
            neighbours[i].colourIndex = newColourValue;
        }
    }

    /// <summary>
    /// Covers blocks the graph walk cannot reach. When the layer is empty and targets remain, all
    /// the rest are painted at once. Example: 10 targets, 7 reached and an empty layer, so the last
    /// 3 are painted, robotsReached grows to 10, and AcceptStep completes.
    /// </summary>
    private void FillUnreachedRobots(FasterList<Block> aExplodingRobots)
    {
        if (aExplodingRobots.Count == 0 && robotsReached.Count < notContainedInExplosion.Count)
        {
            // ExceptWith cuts the target set down to the unreached blocks. The UnionWith at the
            // end restores the full set so the count comparison still holds.
            notContainedInExplosion.ExceptWith(robotsReached);
            reachedRobots.Clear();

            foreach (Block unreachedRobot in notContainedInExplosion)
            {
                unreachedRobot.GetGraphNode().isSelected = true;
                reachedRobots.Add(unreachedRobot);
                unreachedRobot.previousColour = unreachedRobot.colour;
                unreachedRobot.previousColourIndex = unreachedRobot.colourIndex;
                unreachedRobot.colour = color;
                unreachedRobot.colourIndex = newColourValue;
            }

            robotPainterService.RefreshCubeColors(reachedRobots);
            robotsReached.UnionWith(notContainedInExplosion);
            notContainedInExplosion.UnionWith(robotsReached);
        }
    }

    /// <summary>
    /// Adds each output neighbour's block unless it is already in the list or its node is selected.
    /// Contains is a linear scan.
    /// </summary>
    private void NotifyNeighbours(Block anExplodedNeighbour, FasterList<Block> aNotContainedInExplosion)
    {
        FasterList<GraphNode> allNeighbours = anExplodedNeighbour.GetGraphNode().GetOutputs();

        for (int i = 0; i < allNeighbours.Count; i++)
        {
            GraphNode neighbour = allNeighbours[i];

            if (!aNotContainedInExplosion.Contains(neighbour.GetNodeData()) && !neighbour.isSelected)
            {
                 aNotContainedInExplosion.Add(neighbour.GetNodeData());
            }
        }
    }

    /// <summary>
    /// Dry run that counts layers, with the start block as layer 1. Example: a chain of four blocks
    /// from the start gives 4. If a layer comes up empty while targets remain, everything is marked
    /// reached, which counts the leftovers as one more layer.
    /// </summary>
    private int FindPaintSteps(Block aStartingPoint)
    {
        neighbours.Clear();
        explodingRobots.Clear();
        explodingRobots.Add(aStartingPoint);
        aStartingPoint.GetGraphNode().isSelected = true;
        robotsReached.Add(aStartingPoint);
        int iterations = 1;
        while (robotsReached.Count < notContainedInExplosion.Count)
        {
            for (int i = 0; i < explodingRobots.Count; i++)
            {
                NotifyNeighbours(explodingRobots[i], neighbours);
            }

            for (int i = 0; i < neighbours.Count; i++)
            {
                neighbours[i].GetGraphNode().isSelected = true;
                robotsReached.Add(neighbours[i]);
            }

            explodingRobots.Clear();
            explodingRobots.AddRange(neighbours);
            neighbours.Clear();

            if (explodingRobots.Count == 0 && robotsReached.Count < notContainedInExplosion.Count)
            {
                robotsReached.UnionWith(notContainedInExplosion);
            }

            iterations++;
        }

        // Clears every flag and set the dry run used, so StartSpread begins from a clean state.
        foreach (Block unReachedRobot in robotsReached)
        {
            unReachedRobot.GetGraphNode().isSelected = false;
        }

        robotsReached.Clear();
        explodingRobots.Clear();
        neighbours.Clear();

        return iterations;
    }
    #endregion
}
