/*
 * Maps a progress value onto one of several easing curves, using a fast approximate square root
 * for the curves that need one.
 */
using System.Runtime.InteropServices;
using UnityEngine;

internal sealed class EasingUtility
{
	/// <summary>
	/// Progress is divided by distance, made positive and clamped to 0..1, and a distance of zero
	/// counts as 1. Example: progress 3 over distance 4 gives 0.75, so Linear returns 0.75,
	/// InverseLinear 0.25 and Square 0.5625. Any curve not listed returns 0.
	/// </summary>
	public static float Evaluate(float progress, float distance, InterpollationCurve interpollationCurve)
	{
		if (distance == 0f)
		{
			distance = 1f;
		}
		float num = Mathf.Clamp01(Mathf.Abs(progress / distance));
		InterpollationCurve interpollationCurve2 = interpollationCurve;
		switch (interpollationCurve2)
		{
		case InterpollationCurve.InverseLinear:
			return 1f - num;
		case InterpollationCurve.InverseSine:
			return (Mathf.Cos(num * Mathf.PI) + 1f) * 0.5f;
		case InterpollationCurve.InverseSquare:
			return 1f - num * num;
		case InterpollationCurve.SharpInverseSquare:
			return EasingUtility.fastSqrt(1f - num * num);
		case InterpollationCurve.Linear:
			return num;
		case InterpollationCurve.Square:
			return num * num;
		case InterpollationCurve.FastIncrease:
			return EasingUtility.fastSqrt(1f - (num - 1f) * (num - 1f));
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Approximates a square root by working on the float's bits: it takes one off the exponent,
	/// halves the bit pattern and adds a bias back. Example: z = 1 has bits 0x3F800000, which
	/// become 0x3F000000, then 0x1F800000, then 0x3F800000, so the result is exactly 1.
	/// </summary>
	private static float fastSqrt(float z)
	{
		if (z == 0f)
		{
			return 0f;
		}
		EasingUtility.FloatIntUnion unionCast;
		unionCast.Bits = 0;
		unionCast.Float = z;
		unionCast.Bits -= 1 << 23;
		unionCast.Bits >>= 1;
		unionCast.Bits += 1 << 29;
		return unionCast.Float;
	}

	/// <summary>
	/// Lays an int and a float over the same four bytes so fastSqrt can edit the float's raw bits.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	private struct FloatIntUnion
	{
		[FieldOffset(0)]
		public float Float;

		[FieldOffset(0)]
		public int Bits;
	}
}
