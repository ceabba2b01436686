using Svelto.ServiceLayer;

internal interface ARequestCreateProfile : IServiceRequest, IAnswerOnComplete<MeshBlendData>
{
}
