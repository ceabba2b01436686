using UnityEngine;

internal sealed class SlopeProjector
{
    public float ceilingHeight = 500f;
    public float ceilingFadeDistance = 20f;

    public float GetCeilingHeight()
    {
        return ceilingHeight;
    }

    public Vector3 aamr(Vector3 force, float height)
    {
        if (force.y <= 0f)
            return force;
        float remaining = ceilingHeight - height;
        if (remaining <= 0f)
            force.y = 0f;
        else if (remaining < ceilingFadeDistance)
            force.y *= remaining / ceilingFadeDistance;
        return force;
    }
}
