/*
 * Fetches the auto-regen health settings once and keeps them in
 * GameStaticState.AutoRegenHealthSettings, whose being non-null is the cache flag. Execute answers
 * from that cache without a server round trip when it is filled. Otherwise the base class sends
 * operation 35 and ParseResponse fills the cache from the reply. ClearCache empties it, so the
 * next Execute goes back to the server.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class AutoRegenHealthSettingsRequest : BoolOperationBase<AutoRegenHealthSettingsData>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<AutoRegenHealthSettingsData>, AutoRegenSettingsRequest
{
    public AutoRegenHealthSettingsRequest() : base("Effects.GetDynamicSettingsEffectsInit", "xGUI.GetDynamicSettingsEffectsInit", 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 35;
    }

    public override void Execute()
    {
        // On a cache hit, the success callback (if one is set) gets a new instance built from the
        // cached one, and then Complete ends the task.
        if (IsCached())
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(GetResultClone());
            }
            Complete();
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    protected override AutoRegenHealthSettingsData ParseResponse(OperationResponse operationResponse)
    {
        // The settings arrive as a byte array under response parameter key 37, and the result is
        // stored as the shared cache before it is returned.
        AutoRegenHealthSettingsData result = new AutoRegenHealthSettingsData((byte[])operationResponse.Parameters[37]);
        GameStaticState.AutoRegenHealthSettings = result;
        return result;
    }

    private bool IsCached()
    {
        return GameStaticState.AutoRegenHealthSettings != null;
    }

    private AutoRegenHealthSettingsData GetResultClone()
    {
        return new AutoRegenHealthSettingsData(GameStaticState.AutoRegenHealthSettings);
    }

    public void ClearCache()
    {
        GameStaticState.AutoRegenHealthSettings = null;
    }
}
