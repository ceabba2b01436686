using Svelto.ServiceLayer;
using System.Collections.Generic;

internal interface IFriendRequest : IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>
{
}
