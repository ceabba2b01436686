/*
 * A getter-only int-to-int map whose entries can still change, plus a settable myTotalHealth.
 */
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	public interface IAssistBonusComponent
	{
		Dictionary<int, int> cachedData { get; }

		int myTotalHealth { get; set; }
	}
}
