using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface dky : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<IList<Friend>>
{
}
