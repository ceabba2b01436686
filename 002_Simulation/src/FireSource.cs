using System.Collections.Generic;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface FireSource
{
    Dispatcher<FireSource, int> FireEvent();

    List<Vector3> GetFireDirections();
}
