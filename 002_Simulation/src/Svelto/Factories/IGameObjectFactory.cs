using UnityEngine;

namespace Svelto.Factories
{
	public interface IGameObjectFactory
	{
		GameObject Build(string prefabName);

		GameObject Build(GameObject prefab);
	}
}
