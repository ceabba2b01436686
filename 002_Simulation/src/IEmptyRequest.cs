using Svelto.ServiceLayer;

internal interface IEmptyRequest : IServiceRequest, IAnswerOnComplete<EmptyPlaceholder>
{
}
