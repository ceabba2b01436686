/*
 * Component contract that selects a PingType, with a flag for pinging at the screen center.
 */
using UnityEngine;
using Svelto.ECS.Legacy;
using Svelto.ES.Legacy;
using Svelto.ECS;
using Simulation;

interface IPingSelector : IComponent
{
    void SelectPingType(bool pingAtScreenCenter, PingType pingType);
}
