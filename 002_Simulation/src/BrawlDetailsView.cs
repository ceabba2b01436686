using Svelto.IoC;
using UnityEngine;

internal sealed class BrawlDetailsView : MonoBehaviour, IInjectionListener
{
	public Texture2D fallbackBrawlImage;

	[Inject]
	internal BrawlDetailsScreen Screen { private get; set; }

	public void OnDependenciesInjected()
	{
		Screen.SetDetailsView(this);
	}

	public void OnEnterClicked()
	{
		Screen.StartEnterPlanetFlow();
	}
}
