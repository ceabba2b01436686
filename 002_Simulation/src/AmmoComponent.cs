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
}
