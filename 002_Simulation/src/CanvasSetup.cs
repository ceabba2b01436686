using System;
using Mothership;
using Svelto.IoC;
using UnityEngine;

internal sealed class CanvasSetup
{
	[Inject]
	internal IContainer Container { private get; set; }

	[Inject]
	internal InfoDialogueScreen InfoScreen { private get; set; }

	[Inject]
	internal ITopBar TopBarScreen { private get; set; }

	public void Setup(GameObject canvasRoot)
	{
		GenericInfoDialogue infoDialogue = canvasRoot.GetComponentInChildren<GenericInfoDialogue>(true);
		if (infoDialogue != null)
			InfoScreen.SetView(infoDialogue);

		if (TopBarScreen != null)
		{
			TopBar topBar = canvasRoot.GetComponentInChildren<TopBar>(true);
			if (topBar != null)
				TopBarScreen.SetTopBar(topBar);
			TopBarBuildMode buildModeBar = canvasRoot.GetComponentInChildren<TopBarBuildMode>(true);
			if (buildModeBar != null)
				TopBarScreen.SetBuildMode(buildModeBar);
		}

		foreach (IGuiElementFactoryHolder holder in canvasRoot.GetComponentsInChildren<IGuiElementFactoryHolder>(true))
		{
			object installer = Activator.CreateInstance(holder.guiElementFactoryType);
			Container.Inject(installer);
			(installer as ViewInstaller).Install((holder as MonoBehaviour).gameObject);
		}
	}
}
