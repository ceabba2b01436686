/*
 * Drives a HUD CPU gauge with two sliders: one for the CPU in use now and one for the CPU after
 * placing the selected cube. Listeners for power changes, cube type, mirror toggling and placement
 * mode recompute placementCpu (the cube's CPU rating times the mirror multiplier) and animate the
 * sliders with DOTween. The sequence field holds the main tween, and each handler kills it before
 * building new tweens. SetGauge must be called before any event arrives, because every handler
 * writes to gauge. Paint mode detaches the listeners and zeroes the gauge.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

internal sealed class CpuPowerGaugeController : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener {
    private Mothership.GUI.HUDCPUPowerGauge gauge;
    private uint currentCpu;
    private uint placementCpu;
    private DG.Tweening.Sequence sequence;
    private IConfigProvider powerCap;
    private ColorSelectionModel cubeTypes;
    private ConfigProvider powerCalculator;
    private BuildModeProvider powerState;
    private EditModeService placementMode;
    /// <summary>
    /// Set to 2 while mirroring is on and 1 otherwise by OnMirrorToggled, so the placement CPU
    /// doubles while mirroring.
    /// </summary>
    private uint mirrorMultiplier = 1u;

    [Svelto.IoC.Inject]
    internal IConfigProvider PowerCap {
        private get {
            return powerCap;
        }
        set {
            powerCap = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ColorSelectionModel CubeTypes {
        private get {
            return cubeTypes;
        }
        set {
            cubeTypes = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ConfigProvider PowerCalculator {
        private get {
            return powerCalculator;
        }
        set {
            powerCalculator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal BuildModeProvider PowerState {
        private get {
            return powerState;
        }
        set {
            powerState = value;
        }
    }

    [Svelto.IoC.Inject]
    internal EditModeService PlacementMode {
        private get {
            return placementMode;
        }
        set {
            placementMode = value;
        }
    }

    public CpuPowerGaugeController() {
    }

    /// <summary>
    /// On entering paint mode, listening stops first. OnCpuChanged(0) then starts a tween towards
    /// an empty gauge, and OnPlacementModeChanged(Paint) kills that tween, snaps the current slider
    /// to 0 and animates the after-placement slider to 0 because placementCpu becomes 0. Leaving
    /// paint mode only subscribes again, so the gauge stays as it is until the next event.
    /// </summary>
    internal void OnPaintModeChanged(bool paintMode) {
        if (paintMode) {
            this.RemoveListeners();
            this.OnCpuChanged(0);
            this.OnPlacementModeChanged(EditModeService.PlacementMode.Paint);
        } else {
            this.AddListeners();
        }
    }

    private void AddListeners() {
        this.PowerCap.AddPowerChangedListener(new Action<uint>(this.OnCpuChanged));
        this.CubeTypes.AddCubeTypeChanged(new Action<CubeTypeID>(this.OnCubeTypeChanged));
        this.PowerState.AddMirrorToggleListener(new Action<bool>(this.OnMirrorToggled));
        this.PlacementMode.AddModeChangedListener(new Action<EditModeService.PlacementMode>(this.OnPlacementModeChanged));
    }

    void IInjectionListener.OnDependenciesInjected() {
        // The sequence is created here so that the first Kill in any handler has an object to act
        // on.
        this.sequence = DOTween.Sequence();
        this.AddListeners();
    }

    private void RemoveListeners() {
        this.PowerCap.RemovePowerChangedListener(new Action<uint>(this.OnCpuChanged));
        this.CubeTypes.RemoveCubeTypeChanged(new Action<CubeTypeID>(this.OnCubeTypeChanged));
        this.PowerState.RemoveMirrorToggleListener(new Action<bool>(this.OnMirrorToggled));
        this.PlacementMode.RemoveModeChangedListener(new Action<EditModeService.PlacementMode>(this.OnPlacementModeChanged));
    }

    private void OnPlacementModeChanged(EditModeService.PlacementMode mode) {
        if (mode == EditModeService.PlacementMode.Paint) {
            this.placementCpu = 0;
        } else {
            // Example: a cube rating of 150 with mirroring on gives a placementCpu of 300.
            this.placementCpu = this.PowerCalculator.GetCpuRating(this.CubeTypes.GetCubeType()) * this.mirrorMultiplier;
        }
        // Killing without completing leaves the sliders where they are, so the current slider is
        // then snapped to its exact ratio rather than tweened.
        TweenExtensions.Kill(this.sequence, false);
        this.gauge.CurrentCpuSliderValue = Mathf.Clamp01(((float) this.currentCpu) / ((float) this.PowerCap.GetMaxPower()));
        // This sequence is not kept in the sequence field, so a later Kill on that field does not
        // stop it.
        Sequence afterPlacement = DOTween.Sequence();
        this.AppendAfterPlacementTween(afterPlacement);
    }

    public void OnFrameworkDestroyed() {
        this.RemoveListeners();
    }

    private float GetCpuAfterPlacementRatio() {
        // The total is compared in whole numbers first, so any total over the cap shows a full
        // slider. Example: current 800, placement 300 and max 1000 give 1100 > 1000, so 1. With a
        // placement of 100 the result is 900 / 1000 = 0.9.
        if ((this.currentCpu + this.placementCpu) > this.PowerCap.GetMaxPower()) {
            return 1;
        }
        return Mathf.Clamp01(((float) (this.currentCpu + this.placementCpu)) / ((float) this.PowerCap.GetMaxPower()));
    }

    internal void SetGauge(Mothership.GUI.HUDCPUPowerGauge hudGauge) {
        this.gauge = hudGauge;
    }

    private void OnMirrorToggled(bool mirrored) {
        this.mirrorMultiplier = mirrored ? 2u : 1u;
        // Placement CPU is recomputed only when GetCurrentMode() returns 0; otherwise only the new
        // multiplier is stored, to be used by the next recompute.
        if (this.PlacementMode.GetCurrentMode() == 0) {
            this.placementCpu = this.PowerCalculator.GetCpuRating(this.CubeTypes.GetCubeType()) * this.mirrorMultiplier;
            TweenExtensions.Kill(this.sequence, false);
            this.gauge.CurrentCpuSliderValue = Mathf.Clamp01(((float) this.currentCpu) / ((float) this.PowerCap.GetMaxPower()));
            Sequence afterPlacement = DOTween.Sequence();
            this.AppendAfterPlacementTween(afterPlacement);
        }
    }

    private void OnCubeTypeChanged(CubeTypeID cubeType) {
        this.placementCpu = this.PowerCalculator.GetCpuRating(this.CubeTypes.GetCubeType()) * this.mirrorMultiplier;
        TweenExtensions.Kill(this.sequence, false);
        this.gauge.CurrentCpuSliderValue = Mathf.Clamp01(((float) this.currentCpu) / ((float) this.PowerCap.GetMaxPower()));
        Sequence afterPlacement = DOTween.Sequence();
        this.AppendAfterPlacementTween(afterPlacement);
    }

    private void OnCpuChanged(uint cpu) {
        bool increased;
        // Computed before currentCpu is overwritten, because the comparison needs the old value.
        increased = cpu > this.currentCpu;
        this.currentCpu = cpu;
        TweenExtensions.Kill(this.sequence, false);
        this.sequence = DOTween.Sequence();
        // Marked non-recyclable, so DOTween's pool does not hand this object out again while the
        // field still refers to it.
        this.sequence.SetRecyclable(false);
        this.sequence.Append(DOTween.To(new DOGetter<float>(this.GetCurrentCpuSliderValue), new DOSetter<float>(this.SetCurrentCpuSliderValue), Mathf.Clamp01(((float) this.currentCpu) / ((float) this.PowerCap.GetMaxPower())), this.gauge.tweenDuration));
        this.gauge.SetCurrentCpuLabel(cpu.ToString(ObfuscatedStrings.GetString(1517034862)));
        this.gauge.SetCurrentCpuSliderInvalidState(this.currentCpu > this.PowerCap.GetMaxPower());
        // On an increase, the after-placement slider animates only after the current slider has
        // finished, inside the same sequence. On a decrease it starts at once in its own sequence,
        // alongside the current-slider tween.
        if (increased) {
            this.AppendAfterPlacementTween(this.sequence);
        } else {
            this.AppendAfterPlacementTween(DOTween.Sequence());
        }
    }

    private void AppendAfterPlacementTween(Sequence target) {
        target.Append(DOTween.To(new DOGetter<float>(this.GetAfterPlacementSliderValue), new DOSetter<float>(this.SetAfterPlacementSliderValue), this.GetCpuAfterPlacementRatio(), this.gauge.tweenDuration));
        // The invalid state is set by a callback at the end, so it changes only once the slider
        // has stopped moving.
        target.AppendCallback(new TweenCallback(this.UpdateAfterPlacementInvalidState));
    }

    private float GetCurrentCpuSliderValue() {
        return this.gauge.CurrentCpuSliderValue;
    }

    private void SetCurrentCpuSliderValue(float value) {
        this.gauge.CurrentCpuSliderValue = value;
    }

    private float GetAfterPlacementSliderValue() {
        return this.gauge.CpuAfterPlacementSliderValue;
    }

    private void SetAfterPlacementSliderValue(float value) {
        this.gauge.CpuAfterPlacementSliderValue = value;
    }

    private void UpdateAfterPlacementInvalidState() {
        // Invalid only when current plus placement CPU is over the cap; a total exactly equal to
        // the cap counts as valid.
        this.gauge.SetCpuAfterPlacementSliderInvalidState((this.currentCpu + this.placementCpu) > this.PowerCap.GetMaxPower());
    }
}
