using Svelto.ServiceLayer;

internal interface CubeCatalogRequest : IServiceRequest, IAnswerOnComplete<UnitVitals>
{
}
