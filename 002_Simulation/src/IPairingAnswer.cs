using Svelto.ServiceLayer;

internal interface IPairingAnswer : IServiceRequest, IAnswerOnComplete<int[]>
{
}
