/*
 * Holds per-healer tallies: health healed, whether at least one CPU was respawned, and whether the
 * assist bonus was given.
 */
using Simulation;

internal sealed class HealerData : IHealerData
{
	/// <summary>
	/// Sets all three values back to zero or false.
	/// </summary>
	public void ResetData()
	{
		this.healedHealth = 0;
		this.respawnedAtLeastOneCpu = false;
		this.assistBonusGiven = false;
	}

	public bool assistBonusGiven
	{
		get
		{
			return this._assistBonusGiven;
		}
		set
		{
			this._assistBonusGiven = value;
		}
	}

	public int healedHealth
	{
		get
		{
			return this._healedHealth;
		}
		set
		{
			this._healedHealth = value;
		}
	}

	public bool respawnedAtLeastOneCpu
	{
		get
		{
			return this._respawnedAtLeastOneCpu;
		}
		set
		{
			this._respawnedAtLeastOneCpu = value;
		}
	}

	private bool _assistBonusGiven;

	private int _healedHealth;

	private bool _respawnedAtLeastOneCpu;
}
