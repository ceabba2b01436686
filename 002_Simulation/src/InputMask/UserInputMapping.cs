/*
 * Input action groups used with the Rewired input library. Four of these enums end with a Count
 * member. Because the members are numbered from 0, Count equals the number of entries before it.
 */
using Rewired;

namespace InputMask
{
	public enum UserInputCategory
	{
		BuildModeInputAxis,
		EditingInputAxis,
		GUIShortcutInputAxis,
		WorldSwitchingInputAxis,
		SimulationInputAxis
	}

	public enum BuildModeInputActions
	{
		PlaceCubeAction,
		RemoveCubeAction,
		MiddleClickSelectAction,
		ToggleLoadout,
		/// <summary>
		/// Count is 4 here, since PlaceCubeAction through ToggleLoadout take the values 0 to 3.
		/// </summary>
		Count
	}

	public enum SimulationInputAction
	{
		FireInSimulation,
		Count
	}

	public enum GUIShortcutInputAxis
	{
		QuitInputAxis,
		OpenCubeInventoryAxis,
		OpenCubeRecycylerAxis,
		OpenCubeForgeAxis,
		EnterPlanetDialogAxis,
		ToggleGarageSocialOrRobotShop,
		Count
	}

	public enum WorldSwitchingInputAxis
	{
		GotoSinglePlayerInputAxis,
		GoToTestModeInputAxis,
		GoToBuildModeInputAxis,
		GoToGarageInputAxis,
		GoToAnyMultiplayerMode,
		Count
	}
}
