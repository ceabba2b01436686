using System;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class BrawlView
{
    private readonly IServiceRequestFactory _requestFactory;
    private GetBrawlRequestResult _result;
    private Texture2D _fallbackImage;
    private Action _onLoaded = delegate { };

    public BrawlView(IServiceRequestFactory requestFactory)
    {
        _requestFactory = requestFactory;
    }

    public Texture2D fallbackImage
    {
        get { return _fallbackImage; }
    }

    public void AddLoadedListener(Action listener)
    {
        _onLoaded += listener;
    }

    public void RemoveLoadedListener(Action listener)
    {
        _onLoaded -= listener;
    }

    public void SetFallbackImage(Texture2D image)
    {
        _fallbackImage = image;
    }

    public void Refresh()
    {
        _result = null;
    }

    public void Load(Action onSuccess, Action<ServiceBehaviour> onFailure)
    {
        BrawlRequest request = _requestFactory.Create<BrawlRequest>();
        request.SetAnswer(new ServiceAnswer<GetBrawlRequestResult>(delegate(GetBrawlRequestResult result)
        {
            _result = result;
            _onLoaded();
            if (onSuccess != null)
            {
                onSuccess();
            }
        }, onFailure));
        request.Execute();
    }

    public T GetValue<T>(int index)
    {
        if (_result == null)
        {
            throw new InvalidOperationException();
        }
        switch (index)
        {
            case 0:
                return (T)(object)_result.BrawlParameters.IsLocked;
            case 1:
                return (T)(object)_result.Details.BonusExtraCratesForFirstPlay;
            case 9:
                return (T)(object)_result.Details.GameMode;
            case 10:
                return (T)(object)(_result.Details.BonusExtraCratesForFirstPlay > 0 || _result.Details.XpMultiplierForFirstPlay > 1f);
            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    public string GetName()
    {
        return _result != null ? _result.Details.BrawlNameString : null;
    }

    public string GetDescription()
    {
        return _result != null ? _result.Details.BrawlNameDesc : null;
    }
}
