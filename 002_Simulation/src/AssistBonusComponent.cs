/*
 * Holds assist bonus state, visible only through IAssistBonusComponent's explicit members: an
 * int-keyed dictionary created once and never replaced, and a settable total health.
 */
using System.Collections.Generic;
using Simulation.SinglePlayer;

internal sealed class AssistBonusComponent : IAssistBonusComponent
{
	Dictionary<int, int> IAssistBonusComponent.cachedData
	{
		get
		{
			return this.cachedData;
		}
	}

	int IAssistBonusComponent.myTotalHealth
	{
		get
		{
			return this.myTotalHealth;
		}
		set
		{
			this.myTotalHealth = value;
		}
	}

	private Dictionary<int, int> cachedData = new Dictionary<int, int>();

	private int myTotalHealth;
}
