using System;

internal interface IConfigProvider
{
    void AddPowerChangedListener(Action<uint> listener);
    void RemovePowerChangedListener(Action<uint> listener);
    uint GetValue();
    uint GetMaxPower();

    void AddRoleListener(Action<uint> listener) { AddPowerChangedListener(listener); }
    void RemoveRoleListener(Action<uint> listener) { RemovePowerChangedListener(listener); }
    void __n771ca5db669331644432ed2c(Action<uint> listener) { AddPowerChangedListener(listener); }
    void __n545c10328128a639edb29579(Action<uint> listener) { RemovePowerChangedListener(listener); }
    uint __na1dcda3f93d06fe023ad5cde() { return GetValue(); }
    uint __n0d67644d9deee4ef722a720f() { return GetMaxPower(); }
}
