using System;

internal sealed class SalvageCrateController
{
    public event Action<string, uint, Loot.CubeRarity> OnCrateItemCollected;
}
