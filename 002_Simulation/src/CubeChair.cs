/*
 * Data-only component holding three public float thresholds; nothing here reads them.
 */
using UnityEngine;

internal sealed class CubeChair : MonoBehaviour, Svelto.ES.Legacy.IComponent
{
    public float nearDistanceCheck;

    public float farDistanceCheck;

    public float cosineAngleCheck;
}
