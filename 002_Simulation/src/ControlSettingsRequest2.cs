/*
 * Sends one machine's control settings to the server as a Photon operation and, once answered,
 * stores them on that machine's entry in the entity lookup. Inject must set the binding first,
 * since building and parsing both read it.
 */
using System.Collections.Generic;

internal sealed class ControlSettingsRequest2 : ConnectionRequestBase<ControlSettings>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<ControlSettings>, Svelto.ServiceLayer.IServiceRequest<ControlBinding>, bco
{
    private ControlBinding binding;

    public ControlSettingsRequest2() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132464), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 115;
    }

    public void Inject(ControlBinding dependency)
    {
        binding = dependency;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        ExitGames.Client.Photon.OperationRequest request = new ExitGames.Client.Photon.OperationRequest();
        request.Parameters = new Dictionary<byte, object>();

        ((Dictionary<byte, object>)request.Parameters)[(byte)45] = (object)System.Convert.ToInt32(binding.machineId);
        ((Dictionary<byte, object>)request.Parameters)[(byte)59] = (object)(int)binding.controlSettings.controlType;
        ((Dictionary<byte, object>)request.Parameters)[(byte)60] = (object)binding.controlSettings.verticalStrafing;

        request.OperationCode = GetOperationCode();

        return request;
    }

    protected override ControlSettings ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        // The response body is not read; the settings that were sent are the ones applied and
        // returned.
        GameStaticState.EntityLookup[binding.machineId].Controls = binding.controlSettings;

        return binding.controlSettings;
    }
}
