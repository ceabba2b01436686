/*
 * Stores an AI agent's maximum power, current power and the power its current weapon draws, as
 * plain fields behind the IAIPowerConsumptionComponent properties.
 */
using Simulation.SinglePlayer.PowerConsumption;

/// <summary>
/// The setters do no clamping or checks, so power may be set above maxPower or below zero; any
/// limits must come from the callers.
/// </summary>
internal sealed class AIPowerConsumptionData : IAIPowerConsumptionComponent {
    private float maxPowerValue;
    private float powerValue;
    private float weaponPowerConsumption;

    public AIPowerConsumptionData() {
    }

    public float maxPower {
        get {
            return this.maxPowerValue;
        }
        set {
            this.maxPowerValue = value;
        }
    }

    public float power {
        get {
            return this.powerValue;
        }
        set {
            this.powerValue = value;
        }
    }

    public float currentWeaponPowerConsumption {
        get {
            return this.weaponPowerConsumption;
        }
        set {
            this.weaponPowerConsumption = value;
        }
    }
}
