/*
 * Connects block, tick and movement events to the injected services once injection completes, and
 * disconnects the same handlers when the framework is destroyed. An added or removed block is
 * passed to several services in a fixed order. A tick splits disconnected cubes and a move
 * activates the main group, and each then refreshes UiRoot.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class FrameworkBootstrap : IWaitForFrameworkDestruction, IInjectionListener
{
    [Inject] internal BlockPool EventBus { private get; set; }
    [Inject] internal StructureConnectivity PlayerSession { private get; set; }
    [Inject] internal CubeLockStore UiRoot { private get; set; }
    [Inject] internal CubeColorManager ResourceLoader { private get; set; }
    [Inject] internal MachineLoadController TickService { private get; set; }
    [Inject] internal GridMover InputService { private get; set; }
    [Inject] internal BlockRemovalTracker Telemetry { private get; set; }

    /// <summary>
    /// Runs only after every [Inject] property is set, so the services are available to subscribe
    /// to here.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        EventBus.AddCubeAddedListener(OnBlockAdded);
        EventBus.AddCubeRemovedListener(OnBlockRemoved);
        TickService.AddTickListener(OnTick);
        InputService.AddMovedListener(OnMoved);
    }

    void OnMoved(Int3 position)
    {
        PlayerSession.ActivateMainGroup();
        UiRoot.Refresh();
    }

    /// <summary>
    /// Removes exactly the method groups added on injection. Delegates made from the same instance
    /// method compare equal, so each removal matches its registration.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        EventBus.RemoveCubeAddedListener(OnBlockAdded);
        EventBus.RemoveCubeRemovedListener(OnBlockRemoved);
        TickService.RemoveTickListener(OnTick);
        InputService.RemoveMovedListener(OnMoved);
    }

    void OnTick(uint tick)
    {
        PlayerSession.SplitDisconnectedCubes();
        UiRoot.Refresh();
    }

    void OnBlockRemoved(Block block)
    {
        UiRoot.RemoveBlock(block);
        ResourceLoader.HandleCubeAdded(block);
        PlayerSession.OnCubeRemoved(block);
        Telemetry.TrackRemoval(block);
    }

    void OnBlockAdded(Block block)
    {
        UiRoot.AddBlock(block);
        PlayerSession.OnCubeAdded(block);
        ResourceLoader.InitializeCube(block);
    }
}
