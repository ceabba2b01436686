public enum BuildModeInput
{
	PlacePartHoldAxis = (int)InputMask.BuildModeInputActions.PlaceCubeAction,
	DeleteCubeHoldAxis = (int)InputMask.BuildModeInputActions.RemoveCubeAction,
	CancelInput = (int)InputMask.BuildModeInputActions.MiddleClickSelectAction
}
