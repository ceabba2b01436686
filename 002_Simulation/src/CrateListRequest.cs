/*
 * Service request for player settings under operation code 7, sent with no parameters. Execute
 * answers straight from GameStaticState.PlayerSettings when that is already set, and goes to the
 * server only when it is null. GetCategoryKey maps crate categories to key strings.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;

internal sealed class CrateListRequest : ConnectionRequestBase<IndexHolder>, IServiceRequest, IAnswerOnComplete<IndexHolder>, CrateThresholdsRequest
{
    public CrateListRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130721), (byte)0)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 7;
    }

    public override void Execute()
    {
        if (GameStaticState.PlayerSettings == null)
        {
            base.Execute();
        }
        else
        {
            // Cached settings go to the succeed callback synchronously, with no network call.
            this.GetAnswer().succeed(GameStaticState.PlayerSettings);
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = this.GetOperationCode()
        };
    }

    /// <summary>
    /// Each of the six crate categories has its own key, and any other value gives an empty string.
    /// </summary>
    private string GetCategoryKey(Loot.CrateCategory category)
    {
        var category2 = category;
        if (category2 == Loot.CrateCategory.Rusty)
        {
            return ObfuscatedStrings.GetString(1517130679);
        }
        if (category2 == Loot.CrateCategory.Bronze)
        {
            return ObfuscatedStrings.GetString(1517130660);
        }
        if (category2 == Loot.CrateCategory.Silver)
        {
            return ObfuscatedStrings.GetString(1517130649);
        }
        if (category2 == Loot.CrateCategory.Gold)
        {
            return ObfuscatedStrings.GetString(1517130638);
        }
        if (category2 == Loot.CrateCategory.Diamond)
        {
            return ObfuscatedStrings.GetString(1517130625);
        }
        if (category2 != Loot.CrateCategory.Protonium)
        {
            return string.Empty;
        }
        return ObfuscatedStrings.GetString(1517130615);
    }
}
