using System;
using Svelto.IoC;

internal sealed class PremiumTimeObserver
{
	[Inject]
	internal PremiumTimeManager PremiumTime { private get; set; }

	public void AddListener(Action<TimeSpan> listener)
	{
		PremiumTime.AddTimeListener(listener);
	}

	public void RemoveListener(Action<TimeSpan> listener)
	{
		PremiumTime.RemoveTimeListener(listener);
	}
}
