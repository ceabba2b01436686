using System;
using UnityEngine;

[Serializable]
internal sealed class MechLegEffects
{
    public enum EffectType
    {
        Step,
        Land,
        Idle,
        Jump,
        Smoke,
        Crash,
        Exhaust
    }

    public Transform[] EffectsTransforms = new Transform[Enum.GetValues(typeof(EffectType)).Length];
    public bool[] IsInitializedEffect = new bool[Enum.GetValues(typeof(EffectType)).Length];
    public ParticleSystem[][] ParticleSystems = new ParticleSystem[Enum.GetValues(typeof(EffectType)).Length][];
    public bool isFootPrintEffectNeeded;
}
