using Svelto.ServiceLayer;

internal interface UploadCountRequest : IServiceRequest, IAnswerOnComplete<UintPair2>
{
}
