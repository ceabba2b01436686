/*
 * Get and set pair for an integer hit count.
 */
using UnityEngine;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.ES.Legacy;

interface EffectsComponent
{
    int GetHitCount();
    void SetHitCount(int p0);
    bool forceApplied { get; set; }
}
