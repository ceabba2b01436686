using UnityEngine;

internal static class BuildModeGuard
{
	internal static void NotifyIfTargetLost(GameObject hitObject, Transform hitTransform, ShortCutService shortCutService, IPurchaseFlow purchaseFlow)
	{
		if (shortCutService.__ncf5a584ca3a0ea8421b5d053() == GuiScreens.BuildMode && (hitObject == null || hitObject == UICamera.fallThrough))
		{
			purchaseFlow.Reset();
		}
	}
}
