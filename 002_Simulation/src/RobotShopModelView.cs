using System;
using Svelto.IoC;
using UnityEngine;

internal sealed class RobotShopModelView : MonoBehaviour, IInjectionListener
{
	public event Action OnCloseRequestedEvent = delegate
	{
	};

	[Inject]
	internal RobotShopController controller { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		controller.SubscribeModelViewClose(this);
	}
}
