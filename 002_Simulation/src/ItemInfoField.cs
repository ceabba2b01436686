/// <summary>
/// Keys 0 to 10 for item info fields; the two bonus values appear both as raw entries and as
/// _STRING display variants.
/// </summary>
internal enum ItemInfoField : int
{
    LOCKED = 0,
    BONUS_CRATE_QUANTITY = 1,
    BONUS_SEASON_XP_MULTIPLIER = 2,
    BONUS_CRATE_QUANTITY_STRING = 3,
    BONUS_SEASON_XP_MULTIPLIER_STRING = 4,
    TITLE = 5,
    DESCRIPTION = 6,
    RULES = 7,
    DETAILS_IMAGE = 8,
    GAME_MODE = 9,
    FIRST_VICTORY_BONUS = 10,
}
