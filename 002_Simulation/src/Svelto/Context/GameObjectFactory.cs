using Svelto.Context.Legacy;
using Svelto.Factories;
using UnityEngine;

namespace Svelto.Context
{
	public class GameObjectFactory : IGameObjectFactory
	{
		public GameObjectFactory(IUnityContextHierarchyChangedListener root)
		{
			_root = root;
		}

		public GameObject Build(string prefabName)
		{
			GameObject prefab = Resources.Load<GameObject>(prefabName);

			return Build(prefab);
		}

		public GameObject Build(GameObject prefab)
		{
			GameObject instance = Object.Instantiate(prefab) as GameObject;

			MonoBehaviour[] behaviours = instance.GetComponentsInChildren<MonoBehaviour>(true);
			for (int i = 0; i < behaviours.Length; i++)
			{
				if (behaviours[i] != null)
					_root.OnMonobehaviourAdded(behaviours[i]);
			}

			return instance;
		}

		readonly IUnityContextHierarchyChangedListener _root;
	}
}
