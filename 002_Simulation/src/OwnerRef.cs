/*
 * Get and set pair for one float scale value.
 */
using UnityEngine;

interface OwnerRef
{
    float GetScale();
    void SetScale(float p0);
}
