/*
 * Turns a WeaponShotState into a HitInfo and hands it to the projectile dispatcher. Execute maps
 * the shot's slot to a player target index and stops when there is no link or the firing rules
 * report that target inactive. Otherwise it builds the hit from the shot's fields plus a look
 * rotation taken from its direction.
 */
using Svelto.Command;
using Svelto.IoC;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class FireWeaponCommand2 : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private WeaponShotState _realValue;

    #region INJECTS
    [Inject] public TargetingService Targeting { private get; set; }
    [Inject] public ActiveTargetChecker FiringRules { private get; set; }
    [Inject] public TargetLinkIndex SlotService { private get; set; }
    [Inject] public ProjectileDispatcher ProjectileDispatcher { private get; set; }
    #endregion
    #region API
    public ICommand Inject(object value)
    {
        // A value that is not a WeaponShotState leaves _realValue null, which Execute does not
        // check.
        _realValue = value as WeaponShotState;
        return this;
    }

    public void Execute()
    {
        bool found = SlotService.HasLink(TargetType.Player, _realValue.SlotIndex);

        if (!found)
        {
            return;
        }

        // Read only after HasLink succeeded for the same slot.
        int targetIndex = SlotService.GetValue(TargetType.Player, _realValue.SlotIndex);

        if (FiringRules.IsActive(TargetType.Player, targetIndex))
        {
            // The inverse of the targeting service's active state for the same index; it becomes
            // the third HitInfo argument.
            bool res = !Targeting.IsActive(TargetType.Player, targetIndex);
            Quaternion lookDirect = Quaternion.LookRotation(_realValue.Direction);

            // Arguments with no shot source are fixed: four false flags, no rigidbody, a zero and
            // two true flags.
            HitInfo hitInfo = new HitInfo(
                                                                _realValue.TargetKind,
                                                                _realValue.Item,
                                                                res,
                                                                _realValue.IsLocked,
                                                                _realValue.IsAutomatic,
                                                                _realValue.Position,
                                                                lookDirect,
                                                                _realValue.Direction,
                                                                false,
                                                                false,
                                                                false,
                                                                false,
                                                                (Rigidbody)null,
                                                                0,
                                                                true,
                                                                true
                                                                );

            ProjectileDispatcher.Dispatch(ref hitInfo);
        }
    }
    #endregion
}
