/// <summary>
/// Asks the server for auto-regen health settings using operation code 139 and an empty parameter
/// dictionary. ParseResponse builds AutoRegenHealthSettingsData from the byte array in response
/// parameter 160 and sets isDone. The constructor passes two keyed strings and the value 3 to the
/// base and installs an alternative behaviour that does nothing. Restart calls the base OnFinished.
/// </summary>
internal sealed class AutoRegenHealthSettingsRequest2 : ServiceRequestBase<AutoRegenHealthSettingsData>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<AutoRegenHealthSettingsData>, AutoRegenSettingsRequest
{
    public AutoRegenHealthSettingsRequest2() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126178), 3)
    {
        serviceBehaviour.SetAlternativeBehaviour(delegate { return; }, ObfuscatedStrings.GetString(1517074627));
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode() {
        return 139;
    }

    public bool isDone
    {
        get { return done; }
    }

    void SetDone(bool v)
    {
        done = v;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest()
               {
                OperationCode = GetOperationCode(),
                Parameters = new System.Collections.Generic.Dictionary<byte, object>()
               }; 
    }

    protected override AutoRegenHealthSettingsData ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        // The cast throws if parameter 160 is missing or is not a byte array, so done then stays
        // false.
        var data = new AutoRegenHealthSettingsData((byte[]) response.Parameters[160]);
        SetDone(true);
        return data;
    }

    internal void Restart()
    {
        OnFinished();
    }

    /// <summary>
    /// Only ParseResponse sets this, and nothing in this class sets it back to false.
    /// </summary>
    bool done;
}
