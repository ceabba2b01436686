using Svelto.ServiceLayer;

internal interface IGetCodes : IServiceRequest, IAnswerOnComplete<UintPair2>
{
}
