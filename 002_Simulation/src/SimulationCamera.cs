using Svelto.IoC;
using UnityEngine;

internal sealed class SimulationCamera : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal PlayerRadarPresenter radarPresenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		radarPresenter.SetCamera(this);
	}
}
