using System.Collections.Generic;

namespace Simulation
{
	internal sealed class OverclockerGraphicsEffects
	{
		readonly List<OverclockLevelUpEffectData> _effects = new List<OverclockLevelUpEffectData>();

		public void AddEffectData(OverclockLevelUpEffectData data)
		{
			if (!_effects.Contains(data))
				_effects.Add(data);
		}
	}
}
