using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IRequestMarker : IServiceRequest, IAnswerOnComplete<List<int>>
{
}
