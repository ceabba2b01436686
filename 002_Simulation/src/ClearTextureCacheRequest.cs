/// <summary>
/// A service request that resets the shared social icon caches. Execute clears both pending
/// callbacks, replaces both texture dictionaries with new empty ones, and then marks the request
/// done.
/// </summary>
internal sealed class ClearTextureCacheRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, ITextureCacheRequest
{
    public ClearTextureCacheRequest()
    {
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    private void SetDone(bool value)
    {
        done = value;
    }

    public void Execute()
    {
        SocialCache.activeCallback = null;
        SocialCache.queuedCallback = null;
        SocialCache.iconCache = new System.Collections.Generic.Dictionary<string, UnityEngine.Texture2D>();
        SocialCache.pendingIconCache = new System.Collections.Generic.Dictionary<string, UnityEngine.Texture2D>();
        // isDone stays false until every cache has been replaced, so a caller polling it never
        // sees a half-reset cache.
        SetDone(true);
    }

    private bool done;
}
