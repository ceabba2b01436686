/*
 * Settable attacked player id and DateTime timestamp, plus a getter-only nested
 * int-to-uint-to-uint map.
 */
using System;
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	public interface IProtectTeamMateBonusComponent
	{
		int attackedPlayerId { get; set; }

		DateTime timestamp { get; set; }

		Dictionary<int, Dictionary<uint, uint>> cachedcubes { get; }
	}
}
