using UnityEngine;

internal interface ISpawnPointComponent
{
    float GetSpreadAngle();

    int GetParticleCount();

    int __ne11205a566a43a2ad3afa48e();

    ParticleSystem[] GetParticleSystems();
}
