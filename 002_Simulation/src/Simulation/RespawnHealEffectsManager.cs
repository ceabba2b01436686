using System.Collections.Generic;

namespace Simulation
{
	internal sealed class RespawnHealEffectsManager
	{
		readonly List<RespawnHealEffectData> _effects = new List<RespawnHealEffectData>();

		public void RegisterRespawnHealEffectsData(RespawnHealEffectData data)
		{
			if (!_effects.Contains(data))
				_effects.Add(data);
		}
	}
}
