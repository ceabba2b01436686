using Svelto.ServiceLayer;

internal interface IRenameSlotRequest : IServiceRequest<IdNamePair>, IAnswerOnComplete<string>
{
}
