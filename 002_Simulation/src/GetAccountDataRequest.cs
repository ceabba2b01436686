/// <summary>
/// Requests account data as Photon operation 104 with no parameters, and builds an AccountData from
/// the response's parameter 1, a string-keyed table of hashtables.
/// </summary>
internal sealed class GetAccountDataRequest : ConnectionRequestBase<AccountData>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<AccountData>, IServiceRequestMarker {

 public GetAccountDataRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517129990), 0) {
 }

 [System.Runtime.CompilerServices.SpecialName]
 protected override byte GetOperationCode() {
  return 104;
 }

 protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
  return new ExitGames.Client.Photon.OperationRequest {
   OperationCode = this.GetOperationCode()
  };
 }

 protected override AccountData ParseResponse(ExitGames.Client.Photon.OperationResponse response) {
  // A missing parameter 1 throws KeyNotFoundException, and a value of another type throws
  // InvalidCastException.
  System.Collections.Generic.Dictionary<string, ExitGames.Client.Photon.Hashtable> data = (System.Collections.Generic.Dictionary<string, ExitGames.Client.Photon.Hashtable>) response.Parameters[(byte) 1];
  return new AccountData(data);
 }
}
