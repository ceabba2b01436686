/*
 * Requests weapon stats as soon as dependencies are injected, and stores the answered dictionary
 * in weaponStats for subclasses to read.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal class WeaponStatsLoader : IInjectionListener
{
	void IInjectionListener.OnDependenciesInjected()
	{
		ICompletionTask thisRequest = this.ServiceRequests.Create<ICompletionTask>();
		thisRequest.SetAnswer(new ServiceAnswer<IDictionary<int, WeaponStatsData>>(weaponStatsData =>
		{
			this.weaponStats = weaponStatsData;
		}));
		thisRequest.Execute();
	}

    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequests { private get; set; }

	/// <summary>
	/// Stays null until the service answers, so code reading it must allow for the request not
	/// having completed yet.
	/// </summary>
	protected IDictionary<int, WeaponStatsData> weaponStats;
}
