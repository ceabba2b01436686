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

    bool IsActive();
    void SetActive(bool isOn);
    Dispatcher<AmmoComponent, int> GetDestroyedDispatcher();
    bool NeedsVelocityInheritance();
    void SetNeedsVelocityInheritance(bool isLocked);
    bool justLaunched { get { return GetIsLocked(); } set { SetIsLocked(value); } }
    bool isActive { get { return GetIsOn(); } set { SetIsOn(value); } }
    Dispatcher<AmmoComponent, int> onDeactivated { get; }
    Dispatcher<AmmoComponent, int> ImpactPointWritten();
}
