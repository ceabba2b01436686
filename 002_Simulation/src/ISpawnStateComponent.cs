using System.Collections.Generic;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface ISpawnStateComponent
{
    List<Vector3> GetParticleDirections();

    Dispatcher<ISpawnStateComponent, int> __ne09df1c33c80a57e919599a4();
}
