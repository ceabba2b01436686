using System;
using PlayMaker;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class SalvageCrateController : IPlayMakerRegistrar
{
    public event Action<string, uint, Loot.CubeRarity> OnCrateItemCollected;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    void IPlayMakerRegistrar.RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> register)
    {
        register(typeof(HasMoreCratesLeftRequest), request => LoadCratesRemaining(request, count => request.AssignResults(new HasMoreCratesLeftRequestReturn(count > 0, count))));
        register(typeof(GetNumCratesRemainingRequest), request => LoadCratesRemaining(request, count => request.AssignResults(new GetNumCratesRemainingRequestResult(count))));
    }

    void LoadCratesRemaining(IPlayMakerDataRequest request, Action<int> assignResults)
    {
        RequestFactory.Create<amn>()
            .SetAnswer(new ServiceAnswer<int>(count =>
            {
                assignResults(count);
                request.Execute();
            }, ErrorReporter2.ShowError))
            .Execute();
    }
}
