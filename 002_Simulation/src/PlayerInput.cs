/*
 * Player input: a CubeVisual machine input, two float fire values, and dispatchers for fire and
 * zoom presses.
 */
using UnityEngine;
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.ECS.Legacy;

interface PlayerInput
{
    CubeVisual machineInput { get; set; }
    float fire1 { get; set; }
    float fire2 { get; set; }
    Dispatcher<PlayerInput, int> firePressed { get; }
    Dispatcher<int> zoomPressed { get; }
}
