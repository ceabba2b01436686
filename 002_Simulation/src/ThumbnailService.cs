using System;
using System.Collections.Generic;
using Mothership.Garage.Thumbnail;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class ThumbnailService
{
    readonly Dictionary<string, Texture2D> _thumbnails = new Dictionary<string, Texture2D>();

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    public void RequestThumbnail(string name, Action<Texture2D> onLoaded, ThumbnailType type)
    {
        Texture2D cached;
        if (_thumbnails.TryGetValue(name, out cached))
        {
            onLoaded(cached);
            return;
        }

        ThumbnailRequest thumbnailRequest = new ThumbnailRequest();
        thumbnailRequest.Id = name;
        thumbnailRequest.ThumbnailKind = type;
        ThumbnailServiceRequest request = RequestFactory.Create<ThumbnailServiceRequest, ThumbnailRequest>(thumbnailRequest);
        request.SetAnswer(new ServiceAnswer<Texture2D>(texture =>
        {
            _thumbnails[name] = texture;
            onLoaded(texture);
        }, OnLoadFailed));
        request.Execute();
    }

    static void OnLoadFailed(ServiceBehaviour behaviour)
    {
    }
}
