public enum GUIShortcutInput
{
	BackPressed = (int)InputMask.GUIShortcutInputAxis.QuitInputAxis,
	InventoryPressed = (int)InputMask.GUIShortcutInputAxis.OpenCubeInventoryAxis,
	ShowShopPressed = (int)InputMask.GUIShortcutInputAxis.OpenCubeRecycylerAxis,
	ShowCraftingPressed = (int)InputMask.GUIShortcutInputAxis.OpenCubeForgeAxis,
	ShowShortcutButtonPressed = (int)InputMask.GUIShortcutInputAxis.ToggleGarageSocialOrRobotShop
}
