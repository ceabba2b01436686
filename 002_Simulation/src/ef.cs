using Svelto.DataStructures;
using UnityEngine;

internal static class ef
{
	public static void fiy(Rigidbody rigidbody, FasterList<Block> removedCubes, FasterList<Block> addedCubes)
	{
		if (rigidbody == null)
			return;
		float mass = rigidbody.mass;
		if (removedCubes != null)
			for (int i = 0; i < removedCubes.Count; i++)
				mass -= removedCubes[i].mass;
		if (addedCubes != null)
			for (int i = 0; i < addedCubes.Count; i++)
				mass += addedCubes[i].mass;
		rigidbody.mass = Mathf.Max(mass, 0.001f);
	}
}
