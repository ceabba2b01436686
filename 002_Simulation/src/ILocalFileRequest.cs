using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface ILocalFileRequest : IServiceRequest, IAnswerOnComplete<List<byte>>
{
}
