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
    bool __nd667c9ae13a57f75ef794a59() { return GetIsOn(); }
    void __n46ecde2095e81cafa8b84994(bool isOn) { SetIsOn(isOn); }
    Dispatcher<AmmoComponent, int> __n2f7aa80968d81762b1be6ce8() { return GetOnToggled(); }
    bool __n9a11d14640da19a3cabd94a5() { return GetIsLocked(); }
    void __nc86e75a7f4660ac35572dd5b(bool isLocked) { SetIsLocked(isLocked); }
    bool NeedsVelocityInheritance() { return GetIsLocked(); }
    void SetNeedsVelocityInheritance(bool isLocked) { SetIsLocked(isLocked); }
    bool justLaunched { get { return GetIsLocked(); } set { SetIsLocked(value); } }
    bool isActive { get { return GetIsOn(); } set { SetIsOn(value); } }
    Dispatcher<AmmoComponent, int> onDeactivated { get { return GetOnToggled(); } }
    Dispatcher<AmmoComponent, int> ImpactPointWritten() { return GetOnToggled(); }
}
