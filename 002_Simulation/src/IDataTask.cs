using UnityEngine;
using Svelto.ServiceLayer;

internal interface IDataTask : IServiceRequest<string>, IAnswerOnComplete<Texture2D>
{
}
