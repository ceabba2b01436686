/*
 * Directional input flags, each readable and writable: rise, lower, four-way movement and two
 * legacy strafe flags.
 */
using UnityEngine;

interface InputComponent4
{
    bool inputRise { get; set; }
    bool inputLower { get; set; }
    bool inputRight { get; set; }
    bool inputLeft { get; set; }
    bool inputForward { get; set; }
    bool inputBack { get; set; }
    bool inputLegacyStrafeLeft { get; set; }
    bool inputLegacyStrafeRight { get; set; }
}
