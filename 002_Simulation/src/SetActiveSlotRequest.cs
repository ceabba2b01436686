/// <summary>
/// Sends the chosen slot to the server as Photon operation 100, with the slot under parameter key
/// 94. Inject stores the slot and must run before the request builds its operation; otherwise slot
/// 0 is sent.
/// </summary>
internal sealed class SetActiveSlotRequest : ExitAwareOperation, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest<int>, IInjectableRequest2 {

 private int _slot;

 public SetActiveSlotRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), 0) {
 }

 [System.Runtime.CompilerServices.SpecialName]
 protected override byte GetOperationCode() {
  return 100;
 }

 public void Inject(int slot) {
  this._slot = slot;
 }

 protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
  ExitGames.Client.Photon.OperationRequest request = new ExitGames.Client.Photon.OperationRequest();
  request.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
  request.Parameters[(byte) 94] = this._slot;
  request.OperationCode = this.GetOperationCode();
  return request;
 }
}
