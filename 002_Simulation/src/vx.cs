using UnityEngine;

internal static class vx
{
    public static Vector3 kiz(float[] times, Vector3[] points, float time)
    {
        Vector3 result = Vector3.zero;
        for (int i = 0; i < points.Length; i++)
        {
            float weight = 1f;
            for (int j = 0; j < points.Length; j++)
            {
                if (j == i)
                {
                    continue;
                }
                float span = times[i] - times[j];
                if (Mathf.Approximately(span, 0f))
                {
                    return points[points.Length - 1];
                }
                weight *= (time - times[j]) / span;
            }
            result += points[i] * weight;
        }
        return result;
    }
}
