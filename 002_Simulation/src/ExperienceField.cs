/// <summary>
/// Keys 0 to 13 for experience values: per-source XP, totals, levels, clan figures and two
/// captions.
/// </summary>
internal enum ExperienceField : int
{
    BATTLE_XP = 0,
    PARTY_XP = 1,
    PREMIUM_XP = 2,
    TOTAL_GAINED_XP = 3,
    TOTAL_XP = 4,
    LEVEL = 5,
    LEVELS_GAINED = 6,
    SEASON_XP = 7,
    CLAN_AVERAGE_XP = 8,
    CLAN_TOTAL_XP = 9,
    CLAN_ROBITS = 10,
    PREMIUM_HINTED_XP = 11,
    PARTY_XP_CAPTION = 12,
    PREMIUM_XP_CAPTION = 13,
}
