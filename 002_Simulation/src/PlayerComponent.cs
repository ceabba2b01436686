/*
 * Gives access to a Rigidbody and an integer player id.
 */
using UnityEngine;


interface PlayerComponent {
    Rigidbody GetRigidbody();
    int GetPlayerId();
}
