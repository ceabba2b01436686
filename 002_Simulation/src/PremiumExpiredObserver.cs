using System;
using Svelto.IoC;

internal sealed class PremiumExpiredObserver
{
	[Inject]
	internal PremiumTimeManager PremiumTime { private get; set; }

	public void AddListener(Action listener)
	{
		PremiumTime.AddExpiredListener(listener);
	}

	public void RemoveListener(Action listener)
	{
		PremiumTime.RemoveExpiredListener(listener);
	}
}
