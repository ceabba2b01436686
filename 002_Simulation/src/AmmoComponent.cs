/*
 * On and locked flags with a toggle dispatcher passing the sender and an int.
 */
using Svelto.ECS.Legacy;

internal interface AmmoComponent
{
    bool GetIsOn();

    void SetIsOn(bool isOn);
    bool GetIsLocked();

    void SetIsLocked(bool isLocked);
    Dispatcher<AmmoComponent, int> GetOnToggled();

    bool IsActive() { return GetIsOn(); }
    void SetActive(bool isOn) { SetIsOn(isOn); }
    Dispatcher<AmmoComponent, int> GetDestroyedDispatcher() { return GetOnToggled(); }
    bool NeedsVelocityInheritance() { return GetIsLocked(); }
    void SetNeedsVelocityInheritance(bool isLocked) { SetIsLocked(isLocked); }
    bool justLaunched { get { return GetIsLocked(); } set { SetIsLocked(value); } }
    bool isActive { get { return GetIsOn(); } set { SetIsOn(value); } }
    Dispatcher<AmmoComponent, int> onDeactivated { get { return GetOnToggled(); } }
    Dispatcher<AmmoComponent, int> ImpactPointWritten() { return GetOnToggled(); }
}
