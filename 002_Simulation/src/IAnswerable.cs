using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IAnswerable : IServiceRequest, IAnswerOnComplete<HashSet<uint>>
{
}
