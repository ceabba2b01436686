/*
 * Receives each MonoBehaviour added to or removed from a Unity context hierarchy.
 */
using UnityEngine;

namespace Svelto.Context.Legacy
{
	public interface IUnityContextHierarchyChangedListener
	{
		void OnMonobehaviourAdded(MonoBehaviour newElement);

		void OnMonobehaviourRemoved(MonoBehaviour oldElement);
	}
}
