internal sealed class EffectComponent : EffectsComponent
{
	int EffectsComponent.GetHitCount()
	{
		return this.hitCount;
	}

	void EffectsComponent.SetHitCount(int p0)
	{
		this.hitCount = p0;
	}

	bool EffectsComponent.forceApplied
	{
		get
		{
			return this.forceApplied;
		}
		set
		{
			this.forceApplied = value;
		}
	}

	private int hitCount;

	private bool forceApplied;
}
