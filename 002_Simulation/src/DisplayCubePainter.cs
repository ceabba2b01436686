using Svelto.IoC;
using UnityEngine;

internal sealed class DisplayCubePainter : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal PaintToolController paintToolController { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		paintToolController.SetCubePainter(this);
	}
}
