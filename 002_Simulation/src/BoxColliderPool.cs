/*
 * Pool of BoxColliders filled up front at construction, using PhysicsProxyBuilder.CreateCollider
 * as the factory.
 */
using System;
using UnityEngine;
using Utility;

internal sealed class BoxColliderPool : ObjectPool<BoxCollider>
{
	public BoxColliderPool()
	{
		this.Preallocate(0, 1024, new Func<BoxCollider>(PhysicsProxyBuilder.CreateCollider));
	}
}
