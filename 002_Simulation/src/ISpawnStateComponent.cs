using System.Collections.Generic;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface ISpawnStateComponent
{
    List<Vector3> GetParticleDirections();

    Dispatcher<ISpawnStateComponent, int> GetOnBurstAimed();
}
