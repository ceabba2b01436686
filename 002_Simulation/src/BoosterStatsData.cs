/// <summary>
/// Holds a refill bonus per second that is set only through the constructor and read through a
/// getter.
/// </summary>
public class BoosterStatsData {
	float _refillBonusPerSecond;

	public BoosterStatsData(float refillBonusPerSecond) {
		SetRefillBonusPerSecond(refillBonusPerSecond);
	}

	public float refillBonusPerSecond {
		get {
			return _refillBonusPerSecond;
		}
	}

	void SetRefillBonusPerSecond(float refillBonusPerSecond) {
		_refillBonusPerSecond = refillBonusPerSecond;
	}
}
