/// <summary>
/// Enums for control type, lock mode, map visibility and keyboard shortcut scope. The first three
/// enums end with an unset marker.
/// </summary>
public enum ControlType
{
	CameraControl,
	KeyboardControl,
	NotSet
}

public enum Mode
{
	Lock,
	Free,
	LockNoKeyInput,
	undefined
}

public enum MMode
{
	ShowMap,
	HideMap,
	undefined
}

public enum ShortCutMode
{
	NoKeyboardInputAllowed,
	OnlyEsc,
	OnlyGUINoSwitching,
	AllShortCuts,
	AnyKeyClear,
	BuildShortCuts,
	AllExceptEsc,
	MenuOnly,
	LibraryOnly
}
