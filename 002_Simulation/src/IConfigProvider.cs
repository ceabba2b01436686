using System;

internal interface IConfigProvider
{
    void AddPowerChangedListener(Action<uint> listener);
    void RemovePowerChangedListener(Action<uint> listener);
    void AddRoleListener(Action<uint> listener);
    void RemoveRoleListener(Action<uint> listener);
    uint GetValue();
    uint GetMaxPower();
}
