using System;

internal interface IConfigProvider
{
    void AddPowerChangedListener(Action<uint> listener);
    void RemovePowerChangedListener(Action<uint> listener);
    uint GetValue();
    uint GetMaxPower();

    void AddRoleListener(Action<uint> listener) { AddPowerChangedListener(listener); }
    void RemoveRoleListener(Action<uint> listener) { RemovePowerChangedListener(listener); }
}
