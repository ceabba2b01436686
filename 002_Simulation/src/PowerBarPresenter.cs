/*
 * Drives a power bar with two sliders: current power and power after placing the selected cube. On
 * injection it requests a power curve, and only once that arrives does it subscribe to power,
 * cube-type, mirror and mode changes. CPU values are mapped through the curve, divided by the
 * curve's MaxPower, clamped to 0..1 and animated with DOTween over the view's tweenDuration.
 * Placement cost is the selected cube's CPU rating times a multiplier that is 2 when mirroring.
 * BindView must be called before any handler fires, since every handler writes to m_View.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PowerBarPresenter : IWaitForFrameworkDestruction, IInjectionListener
{
    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal IConfigProvider PowerCap { private get; set; }

    [Inject]
    internal ColorSelectionModel CubeTypes { private get; set; }

    [Inject]
    internal ConfigProvider PowerCost { private get; set; }

    [Inject]
    internal BuildModeProvider BuildMode { private get; set; }

    [Inject]
    internal EditModeService ToolMode { private get; set; }

    internal void SetBuildMode(bool active)
    {
        if (active)
        {
            this.RemoveListeners();
            // Needs the curve already loaded; it shows zero CPU while listeners are off.
            this.OnPowerChanged(0u);
            // Paint mode sets the placement cost to 0, so both sliders show the same level.
            this.OnModeChanged(EditModeService.PlacementMode.Paint);
        }
        else
        {
            this.AddListeners();
        }
    }

    private void OnPowerCurveLoaded(PowerCurve curve)
    {
        this.m_PowerCurve = curve;
        // Listeners are attached only now because every handler evaluates m_PowerCurve.
        this.AddListeners();
    }

    private void AddListeners()
    {
        this.PowerCap.AddPowerChangedListener(new Action<uint>(this.OnPowerChanged));
        this.CubeTypes.AddCubeTypeChanged(new Action<CubeTypeID>(this.OnCubeSelected));
        this.BuildMode.AddMirrorToggleListener(new Action<bool>(this.OnMirrorToggled));
        this.ToolMode.AddModeChangedListener(new Action<EditModeService.PlacementMode>(this.OnModeChanged));
    }

    public void OnFrameworkDestroyed()
    {
        this.RemoveListeners();
    }

    private void RemoveListeners()
    {
        this.PowerCap.RemovePowerChangedListener(new Action<uint>(this.OnPowerChanged));
        this.CubeTypes.RemoveCubeTypeChanged(new Action<CubeTypeID>(this.OnCubeSelected));
        this.BuildMode.RemoveMirrorToggleListener(new Action<bool>(this.OnMirrorToggled));
        this.ToolMode.RemoveModeChangedListener(new Action<EditModeService.PlacementMode>(this.OnModeChanged));
    }

    public void OnDependenciesInjected()
    {
        // If the request fails, the error is shown and the listeners stay detached unless
        // SetBuildMode(false) is called.
        this.RequestFactory.Create<IRequestCompletion>().SetAnswer(new ServiceAnswer<PowerCurve>(new Action<PowerCurve>(this.OnPowerCurveLoaded), new Action<ServiceBehaviour>(ErrorReporter2.ShowError))).Execute();
        // An initial sequence exists so the first Kill in a handler has a target.
        this.m_Sequence = DOTween.Sequence();
    }

    private void OnModeChanged(EditModeService.PlacementMode mode)
    {
        if (mode == EditModeService.PlacementMode.Build)
            this.m_PlacementCost = this.PowerCost.GetCpuRating(this.CubeTypes.GetCubeType()) * this.m_PlacementMultiplier;
        else
            this.m_PlacementCost = 0u;
        // The placement tween runs in its own new sequence, which is separate from m_Sequence.
        this.m_Sequence.Kill(false);
        Sequence sequence = DOTween.Sequence();
        this.AppendPlacementTween(sequence);
    }

    private float GetPlacementSliderValue()
    {
        // For example, with CPU 900, cost 200 and a maximum power of 1000, the total is capped at
        // 1000 before the curve is evaluated.
        uint total = this.m_CurrentCpu + this.m_PlacementCost;
        uint capped;
        if (total > this.PowerCap.GetMaxPower())
            capped = this.PowerCap.GetMaxPower();
        else
            capped = total;
        float power = this.m_PowerCurve.Evaluate(capped);
        return Mathf.Clamp01(power / (float)this.m_PowerCurve.MaxPower);
    }

    private void OnPowerChanged(uint cpu)
    {
        float power = this.m_PowerCurve.Evaluate(cpu);
        // Decides below whether the placement tween waits for the current-power tween.
        bool increased = power > this.m_CurrentPower;
        this.m_CurrentPower = power;
        this.m_CurrentCpu = cpu;
        this.m_Sequence.Kill(false);
        this.m_Sequence = DOTween.Sequence();
        // Marked non-recyclable so DOTween does not reuse the stored sequence after it is killed.
        this.m_Sequence.SetRecyclable(false);
        this.m_Sequence.Append(DOTween.To(new DOGetter<float>(this.GetCurrentSliderValue), new DOSetter<float>((float value) =>
        {
            this.m_View.CurrentPowerSliderValue = value;
        }), Mathf.Clamp01(this.m_CurrentPower / (float)this.m_PowerCurve.MaxPower), this.m_View.tweenDuration));
        this.m_View.CurrentPowerLabel.text = Mathf.RoundToInt(power).ToString(ObfuscatedStrings.GetString(1517034862));
        // On a rise, the placement slider moves after the current slider finishes. Otherwise it
        // starts at once in a separate sequence.
        if (!increased)
            this.AppendPlacementTween(DOTween.Sequence());
        else
            this.AppendPlacementTween(this.m_Sequence);
    }

    private void OnCubeSelected(CubeTypeID cubeType)
    {
        // Uses the model's current cube type, not the argument, and sets the cost whatever the
        // current mode.
        this.m_PlacementCost = this.PowerCost.GetCpuRating(this.CubeTypes.GetCubeType()) * this.m_PlacementMultiplier;
        this.m_Sequence.Kill(false);
        // With the sequence killed, the current slider jumps to its target value instead of
        // animating.
        this.m_View.CurrentPowerSliderValue = Mathf.Clamp01(this.m_CurrentPower / (float)this.m_PowerCurve.MaxPower);
        Sequence sequence = DOTween.Sequence();
        this.AppendPlacementTween(sequence);
    }

    private void OnMirrorToggled(bool mirrored)
    {
        // For example, a cube rated 15 costs 30 while mirroring.
        this.m_PlacementMultiplier = mirrored ? 2u : 1u;
        // Outside Build mode only the multiplier is stored; it takes effect at the next mode
        // change or cube selection.
        if (this.ToolMode.GetCurrentMode() == EditModeService.PlacementMode.Build)
        {
            this.m_PlacementCost = this.PowerCost.GetCpuRating(this.CubeTypes.GetCubeType()) * this.m_PlacementMultiplier;
            this.m_Sequence.Kill(false);
            Sequence sequence = DOTween.Sequence();
            this.AppendPlacementTween(sequence);
        }
    }

    public void BindView(PowerBarView view)
    {
        this.m_View = view;
    }

    private void AppendPlacementTween(Sequence sequence)
    {
        // Animates from the view's present after-placement value to the capped, normalized target.
        sequence.Append(DOTween.To(new DOGetter<float>(() => this.m_View.PowerAfterPlacementSliderValue), new DOSetter<float>((float value) =>
        {
            this.m_View.PowerAfterPlacementSliderValue = value;
        }), this.GetPlacementSliderValue(), this.m_View.tweenDuration));
    }

    private float GetCurrentSliderValue()
    {
        return this.m_View.CurrentPowerSliderValue;
    }

    private float m_CurrentPower;
    private uint m_PlacementCost;
    private uint m_CurrentCpu;
    private PowerBarView m_View;
    private PowerCurve m_PowerCurve;
    private Sequence m_Sequence;
    private uint m_PlacementMultiplier = 1u;
}
