/// <summary>
/// Events to show or hide hints and to disable or enable every shortcut key.
/// </summary>
public enum BuildModeHintEvent {
    ShowHints,
    HideHints,
    DisableAllShortcutKeys,
    EnableAllhortcutKeys
}
