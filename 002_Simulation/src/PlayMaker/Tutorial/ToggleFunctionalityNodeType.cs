namespace PlayMaker.Tutorial
{
	public enum ToggleFunctionalityNodeType
	{
		RejectKeyboardInputByDefault,
		CanUseMirrorModeWithKeyboard,
		CanShiftRobotPositionWithKeyboard,
		CanShowAdvancedBuildInfo,
		CanDeleteCubesWithRMB,
		CanPlaceCubesWithLMB,
		CanAccessForgeAndRecyclerWithKeyboard,
		CanOpenInventoryWithKeyboard,
		CanCloseAnythingWithTheEscapeKey,
		CanGoToTestZoneWithKeyboard,
		CanGoToPracticeModeWithKeyboard,
		CanGoToAnyMultiplayerGameWithKeyboard,
		CanUseTheGarageSocialOrRobotShopGUIShortcutKeys,
		FiringDisabledInTestMode
	}
}
