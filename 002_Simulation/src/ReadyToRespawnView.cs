using Svelto.IoC;
using UnityEngine;

internal sealed class ReadyToRespawnView : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal RespawnViewController controller { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		controller.ShowRespawnView(this);
		base.gameObject.SetActive(false);
	}

	public void OnClick()
	{
		controller.RequestRespawn();
	}
}
