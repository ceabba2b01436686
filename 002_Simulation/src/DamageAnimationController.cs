/*
 * Drives the player damage view from health-tracker events. Once injected, it subscribes to
 * max-health and health-changed notifications, filters them to the local player through the
 * targeting service, and forwards them to the view given by SetView; UnregisterCallbacks detaches
 * both handlers.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.IoC;

internal sealed class DamageAnimationController : IInjectionListener
{
    public DamageAnimationController()
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Subscribing here rather than in the constructor matters because DamageEvents is only
        // assigned by injection.
        DamageEvents.AddMaxHealthListener(new Action<int, int>(OnMaxHealthSet));
        DamageEvents.AddHealthChangedListener(new Action<int, int, int, TargetType>(OnHealthChanged));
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
    internal TargetHealthTracker DamageEvents
    {
        private get
        {
            return damageEvents;
        }

        set
        {
            damageEvents = value;
        }
    }

    public void SetView(PlayerDamageAnimationView a)
    {
        view = a;
    }

    private void OnHealthChanged(int a, int b, int c, TargetType g)
    {
        // The second argument is the entity checked. The view is used without a null check, so
        // SetView must run before the first matching event.
        if (TeamResolver.IsMe(TargetType.Player, b))
        {
            view.UpdateBar(c);
        }
    }

    private void OnMaxHealthSet(int a, int b)
    {
        if (TeamResolver.IsMe(TargetType.Player, a))
        {
            // Max health is passed as both current and maximum, so the bar starts full.
            view.InitHealth(b, b);
        }
    }

    public void UnregisterCallbacks()
    {
        DamageEvents.RemoveMaxHealthListener(new Action<int, int>(OnMaxHealthSet));
        DamageEvents.RemoveHealthChangedListener(new Action<int, int, int, TargetType>(OnHealthChanged));
    }

    private PlayerDamageAnimationView view;

    private TargetingService teamResolver;

    private TargetHealthTracker damageEvents;
}
