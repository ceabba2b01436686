/*
 * Resets the purchase flow when the build-mode screen is open and the pointer hit nothing or only
 * UICamera.fallThrough.
 */
using UnityEngine;

internal static class BuildModeGuard
{
	internal static void NotifyIfTargetLost(GameObject hitObject, Transform hitTransform, ShortCutService shortCutService, IPurchaseFlow purchaseFlow)
	{
		if (shortCutService.GetCurrentScreen() == GuiScreens.BuildMode && (hitObject == null || hitObject == UICamera.fallThrough))
		{
			purchaseFlow.Reset();
		}
	}
}
