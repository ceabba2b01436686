using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	internal sealed class MachineInvisibilityMonoBehaviour : MonoBehaviour, FireEventArgs, wa, bzu
	{
		bool _visible = true;
		Renderer[] _renderers;

		Dispatcher<FireEventArgs, int> _visibilityChanged;
		Dispatcher<FireEventArgs, int> _visibilitySet;
		Dispatcher<wa, int> _weaponEvent;
		Dispatcher<wa, ccp> _visibilityData;

		public MachineInvisibilityMonoBehaviour()
		{
			_visibilityChanged = new Dispatcher<FireEventArgs, int>(this);
			_visibilitySet = new Dispatcher<FireEventArgs, int>(this);
			_weaponEvent = new Dispatcher<wa, int>(this);
			_visibilityData = new Dispatcher<wa, ccp>(this);
		}

		public bool GetFlag()
		{
			return _visible;
		}

		public void SetFlag(bool flag)
		{
			_visible = flag;
		}

		public Dispatcher<FireEventArgs, int> GetOnFlagChanged()
		{
			return _visibilityChanged;
		}

		public Dispatcher<FireEventArgs, int> GetOnFlagSet()
		{
			return _visibilitySet;
		}

		public Dispatcher<wa, int> GetWeaponEventDispatcher()
		{
			return _weaponEvent;
		}

		public Dispatcher<wa, ccp> GetOnVisibilityChanged()
		{
			return _visibilityData;
		}

		public Renderer[] GetRenderers()
		{
			if (_renderers == null)
				_renderers = GetComponentsInChildren<Renderer>(true);
			return _renderers;
		}
	}
}
