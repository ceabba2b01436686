internal sealed class OverclockerLevelData
{
	public readonly uint maxOverclock;
	public readonly float aeroflakDamage;
	public readonly float chaingunDamage;
	public readonly float ionDistorterDamage;
	public readonly float laserDamage;
	public readonly float nanoDamage;
	public readonly float plasmaDamage;
	public readonly float railDamage;
	public readonly float rocketDamage;
	public readonly float teslaDamage;
	public readonly float radarRange;
	public readonly float radarPower;
	public readonly float receiverRange;
	public readonly float jammerPower;

	public OverclockerLevelData(uint maxOverclock, float stat1, float stat2, float stat3, float stat4, float stat5, float stat6, float stat7, float stat8, float stat9, float stat10, float stat11, float stat12, float stat13, float stat14, float stat15, float stat16, float stat17, float stat18, float stat19, float stat20, float stat21, float stat22, float stat23, float stat24, float stat25, float stat26)
	{
		this.maxOverclock = maxOverclock;
		aeroflakDamage = stat1;
		chaingunDamage = stat2;
		ionDistorterDamage = stat3;
		laserDamage = stat4;
		nanoDamage = stat5;
		plasmaDamage = stat6;
		railDamage = stat7;
		rocketDamage = stat8;
		teslaDamage = stat9;
		radarRange = stat10;
		radarPower = stat11;
		receiverRange = stat12;
		jammerPower = stat13;
	}
}
