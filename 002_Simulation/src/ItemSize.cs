/// <summary>
/// Item sizes in steps of 100 above NotAWeapon at 0. Sort modes are numbered explicitly from 0 to
/// 4.
/// </summary>
public enum ItemSize
{
    NotAWeapon = 0,
    Tiny = 100,
    Small = 200,
    Medium = 300,
    Large = 400,
    Huge = 500,
    Mega = 600
}

public enum ItemSortMode
{
    COMBAT_RATING = 0,
    COSMETIC_RATING = 1,
    ADDED = 2,
    CPU = 3,
    MOST_BOUGHT = 4
}
