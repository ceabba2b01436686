/*
 * Holds the current overclocker settings and a table of level data keyed by level id; both are
 * supplied from outside.
 */
using System.Collections.Generic;

internal sealed class OverclockerLevelStore
{
	public OverclockerConfig GetCurrentSettings()
	{
		return this._currentSettings;
	}

	public ICollection<uint> GetLevelIds()
	{
		return this._levels.Keys;
	}

	public OverclockerLevelData GetLevel(uint levelId)
	{
		// Throws KeyNotFoundException for an unknown id, and fails if SetLevels has not yet
		// supplied a table.
		return this._levels[levelId];
	}

	public void SetCurrentSettings(OverclockerConfig settings)
	{
		this._currentSettings = settings;
	}

	public void SetLevels(IDictionary<uint, OverclockerLevelData> levels)
	{
		this._levels = levels;
	}

	private IDictionary<uint, OverclockerLevelData> _levels;

	private OverclockerConfig _currentSettings;
}
