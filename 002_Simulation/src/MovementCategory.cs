/*
 * Movement part categories from NotMovement at 0. Count is 12, the number of members before it.
 */
using UnityEngine;

public enum MovementCategory
{
    NotMovement,
    Wheel,
    Hover,
    Wing,
    Rudder,
    Helium,
    Insect_Legs,
    Mech_Legs,
    Skis,
    Tanktracks,
    Rotors,
    Sprinter_Legs,
    Count
}
