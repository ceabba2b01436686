/*
 * Creates the fire and zoom dispatchers in Awake and finds the InputState among its children, so
 * these are all null before Awake runs. The fire dispatcher is built with this component as its
 * sender. fire1 and fire2 hold values that other code sets.
 */
using UnityEngine;
using Svelto.ECS.Legacy;

namespace Simulation
{
	internal class MachineInputMonoBehaviour : MonoBehaviour, PlayerInput
	{
		Dispatcher<PlayerInput, int> _firePressed;
		Dispatcher<int> _zoomPressed;

		public CubeVisual machineInput { get; set; }

		public float fire1 { get; set; }

		public float fire2 { get; set; }

		public Dispatcher<PlayerInput, int> firePressed { get { return _firePressed; } }
		public Dispatcher<int> zoomPressed { get { return _zoomPressed; } }

		public GameObject machineRoot
		{
			get
			{
				return gameObject;
			}
		}

		void Awake()
		{
			_firePressed = new Dispatcher<PlayerInput, int>(this);
			_zoomPressed = new Dispatcher<int>();

			machineInput = gameObject.GetComponentInChildren<CubeVisual>();
		}
	}
}
