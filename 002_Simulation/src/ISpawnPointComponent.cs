using UnityEngine;

internal interface ISpawnPointComponent
{
    float __n6148cea57cb6dfcc6f9db9be();

    int __n1877429e43b5b4a2cfe0ff5d();

    int __ne11205a566a43a2ad3afa48e();

    ParticleSystem[] __nc4575a121513a5d4c62e8d38();
}
