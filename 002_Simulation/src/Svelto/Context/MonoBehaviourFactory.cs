using System;
using Svelto.Context.Legacy;
using Svelto.Factories;
using UnityEngine;

namespace Svelto.Context
{
	public class MonoBehaviourFactory : IMonoBehaviourFactory
	{
		public MonoBehaviourFactory(IUnityContextHierarchyChangedListener root)
		{
			_root = root;
		}

		public M Build<M>(Func<M> constructor) where M : MonoBehaviour
		{
			M behaviour = constructor();

			if (behaviour != null)
				_root.OnMonobehaviourAdded(behaviour);

			return behaviour;
		}

		readonly IUnityContextHierarchyChangedListener _root;
	}
}
