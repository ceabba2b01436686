/*
 * Pools GameObjects on top of ObjectPool, keyed either by an integer id or by the object's name.
 * When recycled, an object is deactivated if the flag is false, or kept active and moved to the
 * Hide layer if it is true.
 */
using UnityEngine;

public class GameObjectPool : ObjectPool<GameObject>
{
	static int layer = LayerMask.NameToLayer("Hide");

	public static GameObject CreateGameObjectFromPrefab(GameObject prefab)
	{
		GameObject gameObject = Object.Instantiate(prefab) as GameObject;
		// Instantiate appends "(Clone)" to the name, so the prefab name is restored for name-keyed
		// recycling.
		gameObject.name = prefab.name;
		return gameObject;
	}
	
	//without hash
	public void Recycle(GameObject go,int i,bool _DisableObject)
	{
		base.Recycle(go,i);
		
		if (!_DisableObject) go.SetActive(false); 
		else go.layer = layer;

	}
	
	// hash name
	public void Recycle(GameObject go,bool _DisableObject)
	{
		base.Recycle(go,go.name);
		
		if (!_DisableObject) go.SetActive(false); 
		else go.layer=layer;

	}
	
	public void Recycle(GameObject go)
	{
		Recycle(go,false);
	}
	
	public void Recycle(GameObject go,int id)
	{
		Recycle(go, id, false);
	}
}
