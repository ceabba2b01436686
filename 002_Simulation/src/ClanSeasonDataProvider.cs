/*
 * Fetches the current user's clan season statistics through the service layer and gives a view
 * localized strings and a clan avatar texture, keyed by ClanSeasonDataIdentifier. LoadHeaders, or
 * the LoadHeadersRoutine coroutine that wraps it, sends the request. A successful answer may start
 * the avatar download, then copies its fields into the cached values that ConvertKeyToType reads.
 * Refresh listeners fire once those values are set. Value-changed listeners fire when the texture
 * arrives, which can be later.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Mothership;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class ClanSeasonDataProvider : ClanSearchContext, IClanViewModel
{
    AvatarImageLoader _avatarLoader;
    ServiceContainer _serviceRequestFactory;
    Action _onDataChanged;
    Action<int> _onAvatarChanged;

    public ClanSeasonDataProvider(ServiceContainer serviceRequestFactory, AvatarImageLoader avatarLoader)
    {
        _serviceRequestFactory = serviceRequestFactory;
        _avatarLoader = avatarLoader;
    }

    /// <summary>
    /// Add and remove take the instance lock, so concurrent subscriptions do not lose each other's
    /// delegates; raising the events elsewhere is not locked.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRefreshListener(Action listener)
    {
        _onDataChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRefreshListener(Action listener)
    {
        _onDataChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddValueChangedListener(Action<int> listener)
    {
        _onAvatarChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveValueChangedListener(Action<int> listener)
    {
        _onAvatarChanged -= listener;
    }

    /// <summary>
    /// Returns 1 only after a non-empty answer with a positive Tier has been stored. Before any
    /// load, or for a Tier of 0, this returns 0.
    /// </summary>
    public int GetPriority()
    {
        if (_seasonOver > 0)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Casts the int to ClanSeasonDataIdentifier and chooses a value by both the key and T. String
    /// keys give labels built from localized text plus a cached field, and ClanAvatar gives the
    /// texture only when T is Texture2D. Any other pairing, such as asking for ClanAvatar as a
    /// string, falls through to default(T).
    /// </summary>
    public T ConvertKeyToType<T>(int identifier)
    {
        ClanSeasonDataIdentifier dataIdentifier = (ClanSeasonDataIdentifier)identifier;
        if (typeof(T) == typeof(string))
        {
            switch (dataIdentifier)
            {
                case ClanSeasonDataIdentifier.SeasonLabel:
                {
                    var stringBuilder = new System.Text.StringBuilder();
                    stringBuilder.Append(Localization.Get(ObfuscatedStrings.GetString(1517034395)));
                    stringBuilder.Append(' ');
                    stringBuilder.Append(p_seasonIdAsSeasonLabel);

                    return (T)Convert.ChangeType(stringBuilder.ToString(), typeof(T));
                }
                case ClanSeasonDataIdentifier.RobitsReward:
                {
                    var stringBuilder = new System.Text.StringBuilder();
                    stringBuilder.Append(Localization.Get(ObfuscatedStrings.GetString(1517034375)));
                    stringBuilder.Append(ObfuscatedStrings.GetString(1517065543));
                    stringBuilder.Append(_seasonOver);

                    return (T)Convert.ChangeType(stringBuilder.ToString(), typeof(T));
                }
                case ClanSeasonDataIdentifier.PersonalSeasonExperience:
                    return (T)Convert.ChangeType(_currentUserThisSeasonStats, typeof(T));
                case ClanSeasonDataIdentifier.AverageSeasonExperience:
                    return (T)Convert.ChangeType(_userPreviousSeasonStat, typeof(T));
                case ClanSeasonDataIdentifier.TotalSeasonExperience:
                {
                    var stringBuilder = new System.Text.StringBuilder();
                    stringBuilder.Append(Localization.Get(ObfuscatedStrings.GetString(1517034359)));
                    stringBuilder.Append(ObfuscatedStrings.GetString(1517065543));
                    stringBuilder.Append(_membersPreviousSeasonStat);

                    return (T)Convert.ChangeType(stringBuilder.ToString(), typeof(T));
                }
                case ClanSeasonDataIdentifier.ClanNameLabel:
                    return (T)Convert.ChangeType(_localClanName, typeof(T));
            }
        }
        else if (typeof(T) == typeof(Texture2D))
        {
            switch (dataIdentifier)
            {
                case ClanSeasonDataIdentifier.ClanAvatar:
                    return (T)Convert.ChangeType(_localClanTextureResult, typeof(T));
            }
        }
        return default(T);
    }

    /// <summary>
    /// Computes (b - 2016) * 12 + a - 10; for example a = 11 and b = 2017 give 12 + 11 - 10 = 13.
    /// </summary>
    static int pGetPlaysWeeks(int a, int b)
    {
        int numberOfMonth = b - 2016;
        int s = numberOfMonth * 12;
        return s + a - 10;
    }

    /// <summary>
    /// Yields one frame at a time until either the success or the failure callback sets the flag,
    /// so a caller can yield on it in both cases. A failure is only logged.
    /// </summary>
    public IEnumerator LoadHeadersRoutine()
    {
        bool isCompleted = false;

        LoadHeaders(() =>
        {
            isCompleted = true;
        }, serviceBehaviour =>
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517034436) + GetType().Name);

            isCompleted = true;
        });

        while (isCompleted == false)
        {
            yield return null;
        }
    }

    void _StartClanAvatarDownload(SeasonStatsAnswer answer, Action onComplete)
    {
        // The avatar is requested only when Tier or Rank is positive, with _OnClanTexture passed
        // for both callback arguments. The fields are resolved straight away, without waiting for
        // the texture.
        if (answer.Tier > 0 || answer.Rank > 0)
        {
            _avatarLoader.LoadAvatar(answer.Label, _OnClanTexture, _OnClanTexture, false);
        }
        _ResolveAsync(answer, onComplete);
    }

    void _ResolveAsync(SeasonStatsAnswer answer, Action onComplete)
    {
        if (answer != null && !answer.IsEmpty)
        {
            _seasonOver = answer.Tier;
            p_seasonIdAsSeasonLabel = pGetPlaysWeeks(answer.Priority, answer.Charges);
            _localClanName = answer.Label;
            _currentUserThisSeasonStats = answer.Rank.ToString();
            _userPreviousSeasonStat = answer.Cooldown.ToString();
            _membersPreviousSeasonStat = answer.Duration.ToString();
        }

        // onComplete runs even for a null or empty answer, which leaves the earlier values in
        // place, and it runs before refresh listeners are told.
        onComplete();

        if (_onDataChanged != null)
        {
            _onDataChanged();
        }
    }

    void _OnClanTexture(Texture2D tex)
    {
        _localClanTextureResult = tex;
        // Listeners receive the constant 2, not the texture; they read the texture back through
        // ConvertKeyToType.
        if (_onAvatarChanged != null)
        {
            _onAvatarChanged(2);
        }
    }

    public void LoadHeaders(Action onComplete, Action<ServiceBehaviour> obse)
    {
        // The request is built for the logged-in user's name. Success continues to the avatar and
        // field update, and failure is passed to obse unchanged.
        var request = ((IServiceRequestFactory)_serviceRequestFactory).Create<GetClanSeasonStatsRequest>();
        request.Inject(new GetClanSeasonStats(Authentication.User.Instance().Username));

        request.SetAnswer(
                new ServiceAnswer<SeasonStatsAnswer>(answer =>
                {
                    _StartClanAvatarDownload(answer, onComplete);
                }, obse)).Execute();
    }

    int p_seasonIdAsSeasonLabel;
    /// <summary>
    /// -1 means no positive answer yet for GetPriority, and the RobitsReward label shows -1 until
    /// an answer is stored.
    /// </summary>
    int _seasonOver = -1;

    string _localClanName = string.Empty;
    Texture2D _localClanTextureResult;
    string _currentUserThisSeasonStats = ObfuscatedStrings.GetString(1517034410);
    string _userPreviousSeasonStat = ObfuscatedStrings.GetString(1517034410);
    string _membersPreviousSeasonStat = ObfuscatedStrings.GetString(1517034410);
}
