internal interface IServiceRequestMarker : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<AccountData>
{
}
