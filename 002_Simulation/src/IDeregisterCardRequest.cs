using Svelto.ServiceLayer;

internal interface IDeregisterCardRequest : IServiceRequest, IServiceRequest<byte[]>
{
}
