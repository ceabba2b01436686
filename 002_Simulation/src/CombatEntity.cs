/*
 * Holds a float array of diminishing-returns values and a dispatcher, named for updating them,
 * that is typed with the entity and a GridPoint.
 */
using Svelto.ECS;
using Svelto.ECS.Legacy;
using Svelto.Command;

using UnityEngine;

using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.Common;
using UnityEngine.Networking;

interface CombatEntity
{
    float[] diminishingReturnsValue{ get; }
    Dispatcher<CombatEntity, GridPoint>	updateDiminishingReturnsValue { get; }
}
