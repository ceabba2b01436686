using Svelto.ServiceLayer;

internal interface UploadCostRequest : IServiceRequest, IAnswerOnComplete<SpawnConfig>
{
}
