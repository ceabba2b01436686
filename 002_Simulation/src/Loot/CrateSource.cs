/*
 * Crate tiers, the sources crates come from, and the keys for extra loot data.
 */
namespace Loot
{
    /// <summary>
    /// Undefined is -1, so a zero-initialised category reads as Rusty.
    /// </summary>
    public enum CrateCategory
    {
        Undefined = -1,
        Rusty = 0,
        Bronze = 1,
        Silver =2 ,
        Gold =3 ,
        Diamond = 4,
        Protonium = 5
    }

    /// <summary>
    /// CrateSource and LootExtraData are numbered implicitly from 0, starting with BattleVictory
    /// and SinglePlayerKills.
    /// </summary>
    public enum CrateSource
    {
        BattleVictory,
        BattleDefeat,
        BattleDestroyed,
        Singleplayer,
        DailyLogin,
        Shop,
        Promo,
        Rebate,
        Tutorial,
        LevelUp,
        Brawl
    }

    public enum LootExtraData
    {
        SinglePlayerKills,
        DailyCrateTomorrow,
        RebateMessageStringKey,
        BatchNo,
        CrateNo
    }
}
