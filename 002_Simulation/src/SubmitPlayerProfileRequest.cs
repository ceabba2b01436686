/// <summary>
/// Uploads a MenuEntry's id, title, description, icon encoded as PNG bytes and the trimmed text of
/// one Resources text asset, all under operation code 96. It reads a bool result from response
/// parameter 103. Inject must run before BuildOperationRequest, which reads menuEntry directly.
/// </summary>
internal sealed class SubmitPlayerProfileRequest : ConnectionRequestBase<bool>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<bool>, Svelto.ServiceLayer.IServiceRequest<MenuEntry>, UploadRobotRequest
{
    public SubmitPlayerProfileRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), 0) { }

	[System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode() {
        return 96;
    }

    public void Inject(MenuEntry tokenProvider) {
        menuEntry = tokenProvider;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
        return new ExitGames.Client.Photon.OperationRequest() {
            Parameters = new System.Collections.Generic.Dictionary<byte, object>
            {
                { 43, menuEntry.GetId() },
                { 42, menuEntry.GetTitle() },
                { 101, menuEntry.GetDescription() },
                { 102, menuEntry.GetIcon().EncodeToPNG() },
                { 99, LoadResourceText() }
            },
            OperationCode = GetOperationCode()
        };
    }

    protected override bool ParseResponse(ExitGames.Client.Photon.OperationResponse response) {
        // The cast throws if parameter 103 is missing or is not a bool.
        return (bool)response.Parameters[(byte)103];
    }

    string LoadResourceText() {
        UnityEngine.TextAsset asset = UnityEngine.Resources.Load(ObfuscatedStrings.GetString(1517075505)) as UnityEngine.TextAsset;

        // If the asset is missing or is not a TextAsset, an empty string is sent instead of
        // failing.
        if (asset != null) {
            // Trim strips leading and trailing whitespace from the asset text before it is sent.
            return asset.text.Trim();
        }

        return string.Empty;
    }

    MenuEntry menuEntry;
}
