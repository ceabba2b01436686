/*
 * Downloads one texture per key of an injected key-to-FeatureToggle dictionary and answers with
 * them packed into a single strip texture. Inject and SetAnswer must both run before Execute.
 * Execute starts one download coroutine per key in a ParallelTaskCollection. When all of them
 * finish, TasksFinished builds the strip through TextureStrip, stores the ClanLogoAnswer in
 * SocialCache.activeCallback, passes it to the answer's succeed callback and then marks the
 * request done. Keys whose toggle is null or disabled, and keys whose download fails, get the slot
 * placeholder texture, so every key ends up with an entry.
 */
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal sealed partial class PresetAvatarLoadRequest : IServiceRequest, ITask, IServiceRequest<IDictionary<string, FeatureToggle>>, IAnswerOnComplete<ClanLogoAnswer>, ILoadPresetAvatarsRequest
{
    private IServiceAnswer<ClanLogoAnswer> mServiceAnswer;
    private IDictionary<string, FeatureToggle> mSkinIdChunk;
    private PresetAvatarMap mPatternMap;
    /// <summary>
    /// Keys that differ only in letter case share one entry.
    /// </summary>
    private readonly Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Loaded once when the request is constructed; it is the placeholder for every key without a
    /// downloaded texture.
    /// </summary>
    private Texture2D mSlotTexture = UnityEngine.Resources.Load<Texture2D>("material/slots/availability_slot_corpse");
    private bool mIsDone;

    public bool isDone
    {
        get
        {
            return this.mIsDone;
        }
    }

    private void SetDone(bool value)
    {
        this.mIsDone = value;
    }

    public void Inject(IDictionary<string, FeatureToggle> data)
    {
        this.mSkinIdChunk = data;
    }

    public void Execute()
    {
        this.mPatternMap = (Resources.Load("PresetAvatarMap") as PresetAvatarMap);
        string url;
        // Without a TextureUrl config value nothing is downloaded and Execute throws.
        if (ConfigValues.TryGetValue<string>("TextureUrl", out url))
        {
            ParallelTaskCollection parallelTaskCollection = new ParallelTaskCollection();
            using (IEnumerator<KeyValuePair<string, FeatureToggle>> enumerator = this.mSkinIdChunk.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string key = enumerator.Current.Key;
                    FeatureToggle value = enumerator.Current.Value;
                    Utility.Console.Log(string.Format("download list {0}", key));
                    // The request URL is the config value with the key appended; for example,
                    // "base/" and "a" give "base/a".
                    parallelTaskCollection.Add(this.DoDownload(key, value, url));
                }
            }
            Utility.Console.Log("preset download task added.");
            parallelTaskCollection.onComplete += new Action(this.TasksFinished);
            parallelTaskCollection.Run();
            return;
        }
        throw new Exception("TextureUrl in ini file can not be null");
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ClanLogoAnswer> request)
    {
        this.mServiceAnswer = request;
        return this;
    }

    private IEnumerator DoDownload(string key, FeatureToggle toggle, string url)
    {
        if (toggle == null || !toggle.Enabled)
        {
            this.mTextures[key] = this.mSlotTexture;
            yield break;
        }
        WWW www = new WWW(url + key);
        yield return new WWWEnumerator(www, -1f);
        // A non-null error means the download failed, and the placeholder keeps the strip
        // complete.
        if (www.error != null)
        {
            this.mTextures[key] = this.mSlotTexture;
        }
        else
        {
            this.mTextures[key] = www.texture;
        }
    }

    private void TasksFinished()
    {
        ReadOnlyDictionary<string, Rect> array;
        Texture2D slotTexture;
        TextureStrip.GetTexutureStrip(this.mTextures, out slotTexture, out array);
        SocialCache.activeCallback = new ClanLogoAnswer(slotTexture, array);
        this.SendServiceAnswer(SocialCache.activeCallback);
    }

    private void SendServiceAnswer(ClanLogoAnswer result)
    {
        // Reaching completion without an answer or a succeed callback throws, and isDone then
        // stays false.
        if (this.mServiceAnswer != null && this.mServiceAnswer.succeed != null)
        {
            this.mServiceAnswer.succeed(result);
        }
        else
        {
            throw new Exception("You haven't added an answer to this service. The process chain is broken.");
        }
        this.SetDone(true);
    }
}
