/*
 * Input values: movement and mouse axes, two fire floats, and bools for vertical moves, strafing
 * and the light toggle; pulseAR alone is settable.
 */
using Rewired;
using UnityEngine;

internal interface CubeVisual : Simulation.InputState
{
    float horizontalAxis { get; }
    float forwardAxis { get; }
    bool moveUpwards { get; }
    bool moveDown { get; }
    float mouseX { get; }
    float mouseY { get; }
    float fire1 { get; }
    float fire2 { get; }
    bool pulseAR { get; set; }
    bool toggleLight { get; }
    bool strafeLeft { get; }
    bool strafeRight { get; }
}
