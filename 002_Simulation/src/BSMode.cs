/// <summary>
/// Show or hide battle stats, with undefined as a third value.
/// </summary>
public enum BSMode {
    ShowBattleStats,
    HideBattleStats,
    undefined
}
