/// <summary>
/// Enums for cube categories, cube faces, and the reasons a cube placement or tutorial step is
/// rejected.
/// </summary>
public enum CubeCategory
{
	None,
	Chassis,
	Driving,
	Special,
	Hardware,
	Cosmetic
}

public enum CubeFace
{
	Up,
	Down,
	Front,
	Back,
	Right,
	Left,
	Other
}

public enum InvalidPlacementType
{
	AttemptPlaceCube_NoneLeft,
	AttemptPlaceCube_OverCPULimit,
	AttemptPlaceCube_MaxWeaponCategories,
	AttemptPlaceCube_OverlappingCubes,
	AttemptPlaceCube_OverlappingMirrorGhost,
	TutorialWrongGridLocation,
	TutorialWrongOrientation,
	TutorialWrongCubeType
}
