using Svelto.ServiceLayer;

internal interface bpy : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete
{
}
