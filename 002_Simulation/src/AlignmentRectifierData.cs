using UnityEngine;

internal sealed class AlignmentRectifierData
{
    public GameObject particleEffectTemplate;
}
