using System.Collections.Generic;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface ISpawnStateComponent
{
    List<Vector3> __n9577c4941f290f3699557573();

    Dispatcher<ISpawnStateComponent, int> __ne09df1c33c80a57e919599a4();
}
