/*
 * Reports an integer score and whether the object is alive and visible.
 */
using UnityEngine;

using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.ECS.Legacy;
using Svelto.Common;

interface IdentityComponent
{
    int GetScore();
    bool IsAlive();
    bool IsVisible();
    bool IsLocal();

    int GetMachineId();
    bool __n81487d3761a6f530519c35fa();
    bool IsIgnored();
}
