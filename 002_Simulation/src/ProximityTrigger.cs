using Svelto.DataStructures;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class ProximityTrigger
{
	public ProximityTrigger(IServiceRequestFactory serviceFactory, ICubeService cubeService, FasterList<Collider> wheelColliders)
	{
		this.wheelColliders = new FasterList<Collider>(wheelColliders);
	}

	public void agxt(Transform root, int layer, PhysicsProxyBuilder proxyBuilder, Vector3 centre)
	{
		for (int i = 0; i < this.wheelColliders.Count; i++)
		{
			this.wheelColliders[i].gameObject.layer = layer;
		}
	}

	private FasterList<Collider> wheelColliders;
}
