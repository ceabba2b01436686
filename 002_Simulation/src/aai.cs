using LobbyServiceLayer;
using Svelto.ServiceLayer;

internal interface aai : IServiceRequest, IAnswerOnComplete<QuitterInfo>
{
}
