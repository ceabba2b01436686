/// <summary>
/// Compares two int arrays element by element. The same reference or two nulls count as equal, but
/// a single null does not.
/// </summary>
internal static class IntArrayUtility
{
	public static bool ArraysEqual(int[] a, int[] b)
	{
		if (a == b)
		{
			return true;
		}
		if (a == null || b == null)
		{
			return false;
		}
		if (a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}
}
