/*
 * Static helpers: a random spread factor, a random angle in degrees, and the closest point on a
 * segment.
 */
using UnityEngine;

internal sealed class SpreadMath
{
	public SpreadMath(): base()
	{
	}

	// 1 / sqrt(2 * pi) = 0.3989
	private static readonly float inverseSqrtTwoPi = 1.0f / Mathf.Sqrt(Mathf.PI * 2.0f);

	public static float GetRandomSpreadFactor()
	{
		float value = UnityEngine.Random.Range(0.0f, 2.0f);
		// This is the standard normal density at a uniform x in [0,2], mapped to 1 - 2.5*density:
		// x=0 gives about 0.003 and x=2 about 0.865.
		float density = Mathf.Exp(-value * value * 0.5f) * inverseSqrtTwoPi;
		float num = 1.0f - density * 2.5f;
		return num;
	}

	public static float GetRandomAngle()
	{
		return UnityEngine.Random.Range(0f, 360f);
	}

	public static Vector3 ClosestPointOnSegment(Vector3 a, Vector3 b, Vector3 c)
	{
		if (a == b)
			return a;

		var c_a = c - a;
		var b_a = b - a;
		// t uses only x and y; z is then interpolated with the same t.
		var dotB_A = b_a.x * b_a.x + b_a.y * b_a.y;
		var dotCA_BA = c_a.x * b_a.x + c_a.y * b_a.y;
		float t = dotCA_BA / dotB_A;

		if (t < 0)
			t = 0;
		else if (t > 1)
			t = 1;

		var d = a + b_a * t;
		return d;
	}
}
