using Svelto.ServiceLayer;
using System.Collections.Generic;

internal interface IFriendRequest2 : IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>
{
}
