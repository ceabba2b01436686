/*
 * Read-write ground state: a grounded flag, a previous descending flag and a previous position.
 */
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.ECS.Legacy;

using UnityEngine;
using Simulation;



internal interface IGroundState
{
    bool grounded { get; set; }
    bool prevDescending { get; set; }
    Vector3 prevPosition { get; set; }
}
