/*
 * Getter-only map from an int to IHealerData records, whose fields stay settable.
 */
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	public interface IHealingAssistBonusComponent
	{
		Dictionary<int, IHealerData> healedHealthMap { get; }
	}
}
