using UnityEngine;

internal interface ISpawnPointComponent
{
    float GetSpreadAngle();

    int GetParticleCount();

    int GetRingCount();

    ParticleSystem[] GetParticleSystems();
}
