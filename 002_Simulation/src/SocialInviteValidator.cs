using UnityEngine;

internal static class SocialInviteValidator
{
	public static bool IsDescendantOf(Transform ancestor, Transform candidate)
	{
		for (Transform current = candidate; current != null; current = current.parent)
		{
			if (current == ancestor)
			{
				return true;
			}
		}
		return false;
	}
}
