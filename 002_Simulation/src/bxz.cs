using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class bxz : BoolOperationBase<ColorPalette>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ColorPalette>, ColorPaletteRequest
{
    public bxz() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public override void Execute()
    {
        if (GameStaticState.MatchmakingState != null)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new ColorPalette(GameStaticState.MatchmakingState));
            }
            Complete();
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetDefaultColorPalette;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override ColorPalette ParseResponse(OperationResponse response)
    {
        GameStaticState.MatchmakingState = new ColorPalette((byte[])response.Parameters[1]);
        return new ColorPalette(GameStaticState.MatchmakingState);
    }
}
