using System.Collections.Generic;

internal interface ICubeTypesQuery : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<IEnumerable<cik>>
{
}
