/*
 * Runs the stored removeEntity callback once when Unity destroys this component; if no callback
 * was set, nothing happens.
 */
using System;
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware
{
	internal class RemoveEntityImplementor : MonoBehaviour, IImplementor, IRemoveEntityComponent
	{
		private Action _removeEntity;

		public Action removeEntity
		{
			get
			{
				return _removeEntity;
			}
			set
			{
				_removeEntity = value;
			}
		}

		private void OnDestroy()
		{
			if (removeEntity != null)
			{
				removeEntity();
			}
		}
	}
}
