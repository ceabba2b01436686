/*
 * Read-only angles for maximum and minimum friction, plus a minimum friction scalar.
 */
using UnityEngine;
using Svelto.ECS.Legacy;

interface IFrictionProfile
{
    float angleWithMaxFriction { get; }
    float angleWithMinFriction { get; }
    float minFrictionScalar { get; }
}
