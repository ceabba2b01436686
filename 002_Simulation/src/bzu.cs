using UnityEngine;

internal interface bzu
{
    Renderer[] GetRenderers();
}
