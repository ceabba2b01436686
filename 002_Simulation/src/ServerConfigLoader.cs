/*
 * Requests a config through a service and caches the answer in a static field shared by all
 * instances. IsConfigLoaded stays false until an answer arrives.
 */
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ServerConfigLoader : IInjectionListener
{
    static EmptyPlaceholder _config;
    bool _isLoaded;

    [Inject] public IServiceRequestFactory ServiceRequestFactory { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        // No request is sent if an earlier answer already filled the static cache.
        if (_config == null)
            LoadConfig();
        else
            _isLoaded = true;
    }

    public bool IsConfigLoaded()
    {
        return _isLoaded;
    }

    void OnConfigLoaded(EmptyPlaceholder config)
    {
        _config = config;
        _isLoaded = true;
    }

    void LoadConfig()
    {
        IServiceRequest request = ServiceRequestFactory.Create<IEmptyRequest>().SetAnswer(new ServiceAnswer<EmptyPlaceholder>(OnConfigLoaded));
        request.Execute();
    }
}
