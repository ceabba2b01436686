using System;
using Svelto.IoC;
using UnityEngine;

internal sealed class HudCanvasSetup
{
	[Inject]
	internal IContainer Container { private get; set; }

	public void Initialise(GameObject hudRoot)
	{
		foreach (IGuiElementFactoryHolder holder in hudRoot.GetComponentsInChildren<IGuiElementFactoryHolder>(true))
		{
			object installer = Activator.CreateInstance(holder.guiElementFactoryType);
			Container.Inject(installer);
			(installer as ViewInstaller).Install((holder as MonoBehaviour).gameObject);
		}
	}
}
