/*
 * Wraps Unity's non-allocating sphere overlap around one shared 200-collider buffer, so a query
 * reports at most 200 hits. Results stay valid only until the next call, and only the first
 * returned-count entries belong to this query. When nothing is hit, results is an empty array
 * rather than the buffer.
 */
using UnityEngine;

internal sealed class PhysicsQueries
{
	public static int OverlapSphere(ref Vector3 center, float rad, int mask, out Collider[] results)
	{
		int num = Physics.OverlapSphereNonAlloc(center, rad, PhysicsQueries.colliderBuffer, mask);
		if (num > 0)
		{
			results = PhysicsQueries.colliderBuffer;
			return num;
		}
		results = PhysicsQueries.EMPTY_COLLIDER_ARRAY;
		return 0;
	}

	private static Collider[] EMPTY_COLLIDER_ARRAY = new Collider[0];

	private static Collider[] colliderBuffer = new Collider[200];
}
