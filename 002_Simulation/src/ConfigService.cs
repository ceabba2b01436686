using Svelto.ServiceLayer;

internal interface ConfigService : IServiceRequestFactory
{
}
