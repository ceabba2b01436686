using System.Collections.Generic;

internal interface ase : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<Dictionary<string, object>>
{
}
