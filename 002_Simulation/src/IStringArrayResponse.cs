internal interface IStringArrayResponse : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<string[]>
{
}
