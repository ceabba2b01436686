using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class DefaultConfigProvider : IConfigProvider, IInjectionListener
{
    uint _value;
    uint _maxPower;
    Action<uint> _onValueChanged = delegate { };
    Action<uint> _onRoleChanged = delegate { };
    readonly Dictionary<CubeTypeID, uint> _valueByCubeType = new Dictionary<CubeTypeID, uint>();

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal CameraRig CubeInventory { private get; set; }

    [Inject]
    internal ConfigProvider CubeTypes { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        CubeInventory.AddCountListener(OnCubeCountChanged);

        RequestFactory.Create<IRequestCompletion>()
            .SetAnswer(new ServiceAnswer<PowerCurve>(OnPowerCurveLoaded, ErrorReporter2.ShowError))
            .Execute();
    }

    public void AddPowerChangedListener(Action<uint> listener)
    {
        _onValueChanged += listener;
    }

    public void RemovePowerChangedListener(Action<uint> listener)
    {
        _onValueChanged -= listener;
    }

    public void AddRoleListener(Action<uint> listener)
    {
        _onRoleChanged += listener;
    }

    public void RemoveRoleListener(Action<uint> listener)
    {
        _onRoleChanged -= listener;
    }

    public uint GetValue()
    {
        return _value;
    }

    public uint GetMaxPower()
    {
        return _maxPower;
    }

    void OnPowerCurveLoaded(PowerCurve curve)
    {
        _maxPower = curve.MaxPower;
    }

    void OnCubeCountChanged(CubeTypeID cubeType, uint availableCount)
    {
        uint cubeValue = 0;
        if (CubeTypes.TryGetCubeTypeData(cubeType) != null)
            cubeValue = CubeInventory.GetUsedCount(cubeType) * CubeTypes.GetCpuRating(cubeType);

        uint previous;
        _valueByCubeType.TryGetValue(cubeType, out previous);
        _valueByCubeType[cubeType] = cubeValue;

        if (previous == cubeValue)
            return;

        _value = _value - previous + cubeValue;
        _onValueChanged(_value);
    }
}
