using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IAcceptFriendRequest : IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>
{
}
