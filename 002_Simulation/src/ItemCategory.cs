/// <summary>
/// Weapon categories spaced by hundreds. Related entries sit between those steps, such as Ion at
/// 650 and the modules at 801 to 803. Count is 901, one above EnergyModule. It is not the number of
/// members.
/// </summary>
public enum ItemCategory
{
    NotAWeapon = 0,
    LaserCannon = 100,
    PlasmaCannon = 200,
    RailGun = 300,
    NanoBeam = 400,
    TeslaRam = 500,
    Aeroflak = 600,
    Ion = 650, 
    RocketLauncher = 700,
    Seeker = 701,
    Chaingun = 750,
    ShieldModule = 800,
    CloakModule = 801,
    TeleportModule = 802,
    EmpModule = 803,
    EnergyModule = 900,
    Count = 901
}
