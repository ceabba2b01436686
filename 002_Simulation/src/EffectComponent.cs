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

	private int hitCount;
}
