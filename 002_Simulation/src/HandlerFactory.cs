/// <summary>
/// Each CreateHandler call returns a new WebServicesEventHandler bound to the stored service
/// context.
/// </summary>
internal sealed class HandlerFactory : IHandlerProvider, BrawlModelProvider
{
    private readonly IServiceContext _context;

    public HandlerFactory(IServiceContext context)
    {
        _context = context;
    }

    public BrawlModel CreateHandler()
    {
        return new WebServicesEventHandler(_context);
    }
}
