/*
 * Command that takes a WeaponSpinData through Inject and sets the speed of the effect registered
 * under its Tier to half the time elapsed since its Spin value. Inject must run before Execute,
 * and a tier with no registered effect is skipped.
 */
using UnityEngine;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class TimedEffectCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    WeaponSpinData _userHitData;
    EffectRegistry _hitMarkerService;

    [Inject]
    public EffectRegistry EffectRegistry
    {
        get { return _hitMarkerService; }
        set { _hitMarkerService = value; }
    }

    public void Execute()
    {
        if (EffectRegistry.Contains(_userHitData.Tier))
        {
            // Example: Time.time 10 and Spin 6 give (10 - 6) * 0.5 = 2.
            var timeOver2 = (Time.time - _userHitData.Spin) * 0.5f;

            var controller = EffectRegistry.Get(_userHitData.Tier);

            controller.SetSpeed(timeOver2);
        }
    }

    public ICommand Inject(object parameter)
    {
        // This is an as-cast, so a parameter of any other type leaves _userHitData null.
        _userHitData = parameter as WeaponSpinData;
        return this;
    }
}
