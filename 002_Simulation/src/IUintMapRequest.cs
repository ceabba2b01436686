using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IUintMapRequest : IServiceRequest, IAnswerOnComplete<IDictionary<uint, uint>>
{
}
