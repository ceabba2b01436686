public enum RaceInput
{
	MoveMirrorPressed = (int)EditingInputAxis.MOVE_MIRROR_LINE,
	MoveEditingCameraPressed = (int)EditingInputAxis.NUDGE_ROBOT_X,
	RotateEditingCameraPressed = (int)EditingInputAxis.NUDGE_ROBOT_Y,
	ResetEditingCamera = (int)EditingInputAxis.NUDGE_ROBOT_Z,
	ShowRobotStatsBeingHeld = (int)EditingInputAxis.TOGGLE_ADVANCED_ROBOT_INFO,
	ShowPartStats = (int)EditingInputAxis.TOGGLE_CENTER_OF_MASS
}
