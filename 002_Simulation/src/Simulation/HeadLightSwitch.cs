using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	internal sealed class HeadLightSwitch : MonoBehaviour
	{
		public Light[] lights;

		[Inject]
		internal HeadLightController headLightController { private get; set; }

		private bool _listening;

		void Start()
		{
			if (headLightController != null)
			{
				headLightController.AddLightListener(this, SetLightsOn);
				_listening = true;
			}
		}

		void OnDestroy()
		{
			if (_listening)
			{
				headLightController.RemoveLightListener(this, SetLightsOn);
				_listening = false;
			}
		}

		private void SetLightsOn(bool on)
		{
			if (lights == null)
			{
				return;
			}
			for (int i = 0; i < lights.Length; i++)
			{
				if (lights[i] != null)
				{
					lights[i].enabled = on;
				}
			}
		}
	}
}
