/*
 * Pairs an anchor Transform with the Block that handles it. Both public fields are set by the
 * constructor and can be reassigned later.
 */
using Svelto.ECS;
using UnityEngine;

internal sealed class TransformAndHandler
{
	internal TransformAndHandler(UnityEngine.Transform anchorTransform, Block handler)
	{
		AnchorTransform = anchorTransform;
		Handler = handler;
	}

	public UnityEngine.Transform AnchorTransform;
	public Block Handler;
}
