using UnityEngine;

internal interface ISpawnPointComponent
{
    float GetSpreadAngle();

    int GetParticleCount();

    int __ne11205a566a43a2ad3afa48e();

    ParticleSystem[] __nc4575a121513a5d4c62e8d38();
}
