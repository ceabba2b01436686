/*
 * Get and set pair for one float scale value.
 */
using UnityEngine;

interface OwnerRef
{
    float GetScale();
    void SetScale(float p0);

    float GetShotInterval() { return GetScale(); }
    float speedModifier { get { return GetScale(); } }
}
