internal sealed class OverclockerConfig
{
	private readonly uint _killBonus;
	private readonly uint _damageBonus;
	private readonly uint _killAssistBonus;
	private readonly uint _objectiveBonus;
	private readonly uint _damageTakenBonus;
	private readonly uint _destroyedBonus;
	private readonly uint _healingBonus;
	private readonly uint _healAssistBonus;
	private readonly uint _baseBonus;
	private readonly uint _baseAttackBonus;
	private readonly uint _timeDifferenceScale;
	private readonly uint _levelDifferenceScale;

	public OverclockerConfig(uint killBonus, uint damageBonus, uint killAssistBonus, uint objectiveBonus, uint damageTakenBonus, uint destroyedBonus, uint healingBonus, uint healAssistBonus, uint baseBonus, uint baseAttackBonus, uint timeDifferenceScale, uint levelDifferenceScale)
	{
		_killBonus = killBonus;
		_damageBonus = damageBonus;
		_killAssistBonus = killAssistBonus;
		_objectiveBonus = objectiveBonus;
		_damageTakenBonus = damageTakenBonus;
		_destroyedBonus = destroyedBonus;
		_healingBonus = healingBonus;
		_healAssistBonus = healAssistBonus;
		_baseBonus = baseBonus;
		_baseAttackBonus = baseAttackBonus;
		_timeDifferenceScale = timeDifferenceScale;
		_levelDifferenceScale = levelDifferenceScale;
	}

	public OverclockerConfig(OverclockerConfig other) : this(other._killBonus, other._damageBonus, other._killAssistBonus, other._objectiveBonus, other._damageTakenBonus, other._destroyedBonus, other._healingBonus, other._healAssistBonus, other._baseBonus, other._baseAttackBonus, other._timeDifferenceScale, other._levelDifferenceScale)
	{
	}

	public uint GetKillBonus()
	{
		return _killBonus;
	}

	public uint GetDamageBonus()
	{
		return _damageBonus;
	}

	public uint GetKillAssistBonus()
	{
		return _killAssistBonus;
	}

	public uint GetObjectiveBonus()
	{
		return _objectiveBonus;
	}

	public uint GetDamageTakenBonus()
	{
		return _damageTakenBonus;
	}

	public uint GetDestroyedBonus()
	{
		return _destroyedBonus;
	}

	public uint GetHealingBonus()
	{
		return _healingBonus;
	}

	public uint GetHealAssistBonus()
	{
		return _healAssistBonus;
	}

	public uint GetBaseBonus()
	{
		return _baseBonus;
	}

	public uint GetTimeDifferenceScale()
	{
		return _timeDifferenceScale;
	}

	public uint GetLevelDifferenceScale()
	{
		return _levelDifferenceScale;
	}
}
