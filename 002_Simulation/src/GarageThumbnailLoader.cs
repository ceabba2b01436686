/*
 * Produces and serves garage slot thumbnails. When SlotThumbnailTracker reports a slot change, it
 * renders a texture with the ThumbnailCreator, passes it to the ready handler, uploads it, saves
 * the slot version and then sets a thumbnail timer. RequestThumbnail asks the tracker whether the
 * stored thumbnail is current and, if it is, loads it by its computed cache name.
 * SetThumbnailCreator and SetThumbnailReadyHandler must be called before slot changes or textures
 * arrive, because neither field is null-checked.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Mothership.Garage.Thumbnail;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class GarageThumbnailLoader : IWaitForFrameworkDestruction, IInjectionListener
{
    Action<UniqueSlotIdentifier, Texture2D> _onGarageThumbnailLoaded;
    ThumbnailCreator _thumbnailCreator;

    [Inject]
    internal ThumbnailService ClanData { private get; set; }
    [Inject]
    internal SlotThumbnailTracker SlotManager { private get; set; }
    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    static StringBuilder _thumbnailCacheBuilder = new StringBuilder();

    void IInjectionListener.OnDependenciesInjected()
    {
        SlotManager.AddSlotChangedListener(_OnSlotChanged);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        SlotManager.RemoveSlotChangedListener(_OnSlotChanged);
    }

    /// <summary>
    /// The name is a prefix, the first four bytes of the SHA-1 hash of the user's UTF-8 name as
    /// decimal numbers with no separator, then '_', the slot id and a suffix. For example, hash
    /// bytes 12, 255, 0 and 7 give the digits 1225507. The builder is static and shared by every
    /// call, so it is cleared before each use.
    /// </summary>
    public static string ComputeThumbnailName(string uniqueId)
    {
        var playFabUser = Authentication.User.Instance().Username;

        var playerBytes = Encoding.UTF8.GetBytes(playFabUser);
        byte[] hash;
        using (var sha1 = new SHA1CryptoServiceProvider())
        {
            hash = sha1.ComputeHash(playerBytes);
        }

        _thumbnailCacheBuilder.Length = 0;

        _thumbnailCacheBuilder.Append(ObfuscatedStrings.GetString(1517038825));
        for (int i = 0; i < 4; ++i)
        {
            _thumbnailCacheBuilder.Append(hash[i]);
        }

        return _thumbnailCacheBuilder.Append('_').Append(uniqueId).Append(ObfuscatedStrings.GetString(1517038815)).ToString();
    }

    public void SetThumbnailCreator(ThumbnailCreator creator)
    {
        this._thumbnailCreator = creator;
    }

    public void SetThumbnailReadyHandler(Action<UniqueSlotIdentifier, Texture2D> sub)
    {
        this._onGarageThumbnailLoaded = sub;
    }

    public void RequestThumbnail(UniqueSlotIdentifier entityIdentifier)
    {
        SlotManager.RequestSlotCheck(entityIdentifier, _onStatus);
    }

    void _onStatus(UniqueSlotIdentifier uniqueSlotIdentifier, bool isOutdated)
    {
        var localIdentifier = uniqueSlotIdentifier;

        // An outdated slot gets no callback here; only a current one is loaded from the thumbnail
        // service.
        if (!isOutdated)
        {
            var cacheKey = ComputeThumbnailName(localIdentifier.ToString());
            ClanData.RequestThumbnail(cacheKey, (Texture2D texture) =>
            {
                _OnTextureLoaded(localIdentifier, texture);
            }, ThumbnailType.Garage);
        }
    }

    void _OnTextureLoaded(UniqueSlotIdentifier identifier, Texture2D texture)
    {
        _onGarageThumbnailLoaded(identifier, texture);
    }

    void _OnSlotChanged(UniqueSlotIdentifier uniqueSlotIdentifier, uint identifier, uint version)
    {
        var localIdentifier = uniqueSlotIdentifier;
        var thumbnailTexture = _thumbnailCreator.AllocateNewThumbnail();

        // The texture is allocated before rendering starts, and it is handed to the finalize step
        // once the coroutine finishes.
        TaskRunner.Instance.Run(_thumbnailCreator.RenderGarageThumbnail(true, () =>
        {
            _RenderThumbnailFinalize(localIdentifier, identifier, version, thumbnailTexture);
        }));
    }

    void _RenderThumbnailFinalize(UniqueSlotIdentifier uniqueSlotIdentifier, uint identifier, uint version, Texture2D thumbnailTexture)
    {
        var thumbnailPayload = new ThumbnailData()
        {
            Type = ThumbnailType.Garage,
            Name = ComputeThumbnailName(uniqueSlotIdentifier.ToString()),
            Thumbnail = thumbnailTexture
        };

        _onGarageThumbnailLoaded(uniqueSlotIdentifier, thumbnailPayload.Thumbnail);
        var uploadService = RequestFactory.Create<ThumbnailStoreCommand, ThumbnailData>(thumbnailPayload);
        uploadService.Execute();

        var slotReference = new SlotReference();
        slotReference.slot = uniqueSlotIdentifier;
        slotReference.index = version;
        var versionRequest = RequestFactory.Create<SaveSlotVersionRequest, SlotReference>(slotReference);
        // The timer is set only after the version save answers, and it uses the version the
        // service returned rather than the one that was sent.
        versionRequest.SetAnswer(new ServiceAnswer<uint>(savedVersion =>
        {
            var timerRequest = RequestFactory.Create<SetThumbnailTimerCommand, SlotHandle>(new SlotHandle(uniqueSlotIdentifier, identifier, savedVersion));
            timerRequest.SetAnswer(new ServiceAnswer(_onSetThumbnailTimerFailed));
            timerRequest.Execute();
        }, _onSaveVersionFailed));
        versionRequest.Execute();
    }

    /// <summary>
    /// A failed version save or timer request is accepted without any action.
    /// </summary>
    static void _onSaveVersionFailed(ServiceBehaviour obj)
    {
    }

    static void _onSetThumbnailTimerFailed(ServiceBehaviour obj)
    {
    }
}
