/*
 * Forwards the local player's health events to a health bar view. It subscribes to the cube
 * statistics events once injected and unsubscribes when the framework is destroyed. An event is
 * passed on only when a view is set and the targeting service says the event concerns the local
 * player.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;

internal sealed class LocalPlayerHealthBarController : IWaitForFrameworkDestruction, IInjectionListener
{
    public LocalPlayerHealthBarController()
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Subscribing here rather than in the constructor matters because HealthEvents is set only
        // by injection.
        HealthEvents.AddOnCountChanged(new Action<int, uint, bool>(OnHealthInitialized));
        HealthEvents.AddOnTargetChanged(new Action<int, TargetType, int, float>(OnHealthUpdated));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        HealthEvents.RemoveOnCountChanged(new Action<int, uint, bool>(OnHealthInitialized));
        HealthEvents.RemoveOnTargetChanged(new Action<int, TargetType, int, float>(OnHealthUpdated));
    }

    [Inject]
    internal TargetingService TeamResolver
    {
        private get
        {
            return teamResolver;
        }

        set
        {
            teamResolver = value;
        }
    }

    [Inject]
    internal CubeStatistics HealthEvents
    {
        private get
        {
            return healthEvents;
        }

        set
        {
            healthEvents = value;
        }
    }

    public void SetView(LocalPlayerHealthBarView a)
    {
        view = a;
    }

    public void ClearView(LocalPlayerHealthBarView a)
    {
        // Clears the view whatever view is passed, so no view receives events afterwards.
        view = null;
    }

    private void OnHealthUpdated(int a, TargetType b, int c, float g)
    {
        // The player id is the third argument here but the first in OnHealthInitialized.
        if (view != null && TeamResolver.IsMe(TargetType.Player, c))
        {
            view.UpdateHealth(g);
        }
    }

    private void OnHealthInitialized(int a, uint b, bool c)
    {
        if (view != null && TeamResolver.IsMe(TargetType.Player, a))
        {
            view.InitializeHealth();
        }
    }

    private LocalPlayerHealthBarView view;

    private TargetingService teamResolver;

    private CubeStatistics healthEvents;
}
