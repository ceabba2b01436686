using System;

namespace Simulation
{
	internal sealed class SpotManager
	{
		event Action<float> _onCooldownStarted = delegate { };

		public void RegisterCooldownListener(Action<float> listener)
		{
			_onCooldownStarted += listener;
		}

		public void UnregisterCooldownListener(Action<float> listener)
		{
			_onCooldownStarted -= listener;
		}
	}
}
