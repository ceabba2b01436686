public enum WorldSwitchingInput
{
	ShowLocalEventPressed = (int)InputMask.WorldSwitchingInputAxis.GotoSinglePlayerInputAxis,
	ShowTestEventPressed = (int)InputMask.WorldSwitchingInputAxis.GoToTestModeInputAxis,
	ShowMultiplayerGamePressed = (int)InputMask.WorldSwitchingInputAxis.GoToAnyMultiplayerMode
}
