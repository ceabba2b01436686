using System;
using PlayMaker;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class SalvageCrateController : IPlayMakerRegistrar, ITutorialNodeRegistrar
{
    public event Action<string, uint, Loot.CubeRarity> OnCrateItemCollected;

    CrateData _crate;
    bool _flushing;
    Action _onFlushed;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal ConfigProvider CubeTypes { private get; set; }

    void IPlayMakerRegistrar.RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> register)
    {
        register(typeof(HasMoreCratesLeftRequest), request => LoadCratesRemaining(request, count => request.AssignResults(new HasMoreCratesLeftRequestReturn(count > 0, count))));
        register(typeof(GetNumCratesRemainingRequest), request => LoadCratesRemaining(request, count => request.AssignResults(new GetNumCratesRemainingRequestResult(count))));
        register(typeof(CanProceedToNextCrateRequest), request => Answer(request, new CanProceedToNextCrateRequestReturn(!_flushing)));
        register(typeof(FlushLastCrateAndInventoryRequest), request => WhenFlushed(() => Answer(request, new FlushLastCrateAndInventoryRequestReturn())));
        register(typeof(GetCrateTypeRequest), request => Answer(request, new GetCrateTypeRequestResult(_crate.mCrateCategory)));
        register(typeof(GetCubeNameRequest), request => Answer(request, new GetCubeNameRequestResult(GetCubeName(GetDrop(request.GetInputParameters<GetCubeNameRequestInputParameters>().CubeIndex).mID))));
        register(typeof(GetCubeRarityRequest), request => Answer(request, new GetCubeRarityRequestResult(GetDrop(request.GetInputParameters<GetCubeRarityRequestInputParameters>().CubeIndex).mRarity)));
        register(typeof(GetCubeQuantityRequest), request => Answer(request, new GetCubeQuantityRequestResult(GetDrop(request.GetInputParameters<GetCubeQuantityRequestInputParameters>().CubeIndex).mValue)));
        register(typeof(GetCubeIsPremiumRequest), request => Answer(request, new GetCubeIsPremiumRequestResult(GetDrop(request.GetInputParameters<GetCubeIsPremiumRequestInputParameters>().CubeIndex).IsBonus)));
    }

    void ITutorialNodeRegistrar.RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> register)
    {
        register(parameters => OpenNextCrate(), typeof(AdvanceToNextCrateNodeCommandParameters));
        register(parameters => CollectCube(parameters.GetInputParameters<int>()), typeof(ReceiveSingleCubeNodeInputParameters));
    }

    static void Answer<T>(IPlayMakerDataRequest request, T result) where T : class, IPlaymakerRequestReturnResults
    {
        request.AssignResults(result);
        request.Execute();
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

    void OpenNextCrate()
    {
        _crate = GameStaticState.PendingNotifications[0];
        _flushing = true;
        RequestFactory.Create<IClearInviteHandler, NamedString>(new NamedString(_crate.mLootTableName))
            .SetAnswer(new ServiceAnswer<bool>(OnCrateFlushed, ErrorReporter2.ShowError))
            .Execute();
    }

    void OnCrateFlushed(bool flushed)
    {
        _flushing = false;
        Action onFlushed = _onFlushed;
        _onFlushed = null;
        if (onFlushed != null)
            onFlushed();
    }

    void WhenFlushed(Action action)
    {
        if (_flushing)
            _onFlushed += action;
        else
            action();
    }

    void CollectCube(int index)
    {
        CrateData.DropInfo drop = GetDrop(index);
        OnCrateItemCollected(GetCubeName(drop.mID), drop.mValue, drop.mRarity);
    }

    CrateData.DropInfo GetDrop(int index)
    {
        CrateData.DropInfo drop = new CrateData.DropInfo();
        _crate.FillDropInfo(index, ref drop);
        return drop;
    }

    string GetCubeName(uint cubeId)
    {
        return StringTableBase<StringTable>.Instance.GetString(CubeTypes.TryGetCubeTypeData(new CubeTypeID(cubeId)).nameStrKey);
    }
}
