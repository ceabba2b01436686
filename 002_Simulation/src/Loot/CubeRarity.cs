/*
 * Rarity tiers from Common at 0 to Legendary at 4. Undefined is -1, so the default value is
 * Common.
 */
namespace Loot
{
    public enum CubeRarity
    {
        Undefined = -1,
        Common = 0,
        Uncommon = 1,
        Rare = 2,
        Epic = 3,
        Legendary = 4,
    }
}
