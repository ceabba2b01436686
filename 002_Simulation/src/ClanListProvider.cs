/*
 * Builds a list of clans for the UI in two chained service calls. LoadHeaders first fetches the
 * player's own clan, then asks for a page of clans using the current name filter, page size and
 * clan-type choice. The answer is copied into _clans without the player's own clan (matched by
 * name), sorted with ClanSizeComparer, and then requestCompleted is called. A failure in either
 * request goes to the error callback. After loading, GetPriority reports how many clans are held
 * and ConvertKeyToType returns them by index. SetSearchFilter resets the page size to 11, and
 * IncreasePageSize grows it in steps of 20 up to 200.
 */
using Mothership;
using Robocraft.GUI;
using SocialServiceLayer;
using Svelto.ServiceLayer;
using System;

/// <summary>
/// Data provider for a list of clans.
/// </summary>
internal sealed class ClanListProvider : RequestHandlerBase
{
    /// <summary>
    /// Null until the first list answer arrives; it is replaced wholesale on each load.
    /// </summary>
    ClanInfo[] _clans;
    ServiceContainer _clanServiceRequestFactory;

    int _pageSize = 11;
    bool _hideClansThatYouHaveApplied = true;
    string _name = string.Empty;

    public ClanListProvider(ServiceContainer serviceRequestPool)
    {
        this._clanServiceRequestFactory = serviceRequestPool;
    }

    override public int GetPriority()
    {
        // Used as the item count: 0 before any load, otherwise the number of clans held.
        return _clans == null ? 0 : _clans.GetLength(0);
    }

    public void IncreasePageSize()
    {
        // From 11 the sizes go 31, 51 … 191, and the next step (211) is clamped to 200.
        _pageSize += 20;
        if(_pageSize > 200)
        {
            _pageSize = 200;
        }
    }

    public void SetSearchFilter(string text, bool searchForInviteClans)
    {
        _name = text;
        _hideClansThatYouHaveApplied = searchForInviteClans;
        // A new filter restarts from the smallest page.
        _pageSize = 11;
    }

	/// <summary>
	/// A negative index throws. An index past the end returns default(T) if nothing has loaded yet,
	/// and throws otherwise. Only T == ClanInfo yields a value; any other type yields default(T).
	/// </summary>
	public override T ConvertKeyToType<T>(int componentIndex)
	{
		T returnType = default(T);

		if(componentIndex < 0)
		{
			throw new ConfigurationException2(componentIndex, GetType().Name);
		}
		
		if(componentIndex >= GetPriority())
		{
			if(_clans == null)
				return default(T);
			
			throw new ClanIndexException(componentIndex, GetType().Name); //if not, you have invalid index, so you get an exception
		}

		if(typeof(T) == typeof(ClanInfo))
		{
			ClanInfo clanInfo = _clans[componentIndex];

			try
			{
				returnType = (T)((object)clanInfo);
			}
			catch
			{
				returnType = default(T);
			}
		}

		return returnType;
	}

    public override void LoadHeaders(Action requestCompleted, Action<ServiceBehaviour> error)
    {
        // The player's own clan is fetched first so it can be removed from the result list later.
        ClanInfoRequest6 clanInfoRequest = ((IServiceRequestFactory)_clanServiceRequestFactory).Create<ClanInfoRequest6>();

        clanInfoRequest.SetAnswer(new ServiceAnswer<ClanInfo>((info) =>
        {
            RequestMoreClan(info, requestCompleted, error);
        },
        (serviceBehaviour) =>
        {
            error(serviceBehaviour);
        })).Execute();
    }

    void RequestMoreClan(ClanInfo playerClanInfo, Action requestCompleted, Action<ServiceBehaviour> error)
    {
        // When applied clans are hidden, the type array holds one element with ClanType's default
        // value; otherwise both Open and Closed are requested.
        ClanSearchParams searchParams = new ClanSearchParams(_name, 50, 0, _pageSize, _hideClansThatYouHaveApplied == true ? new ClanType[1] : new ClanType[] { ClanType.Open, ClanType.Closed });

        GetClanListRequest requestClans = ((IServiceRequestFactory)_clanServiceRequestFactory).Create<GetClanListRequest>();

        requestClans.SetAnswer(new ServiceAnswer<ClanInfo[]>((answer) =>
        {
            AppendNewClansReset(answer, requestCompleted, playerClanInfo);
        },
        (serviceBehaviour) =>
        {
            error(serviceBehaviour);
        }));

        // The search parameters must be injected before Execute.
        requestClans.Inject(searchParams);

        requestClans.Execute();
    }

    void AppendNewClansReset(ClanInfo[] requestedClans, Action requestCompleted, ClanInfo playerClanInfo = null)
    {
        int index = -1;
        if(playerClanInfo != null)
        {
            for(int i = 0; i < requestedClans.Length; i++)
            {
                // Matching is by ClanName, and only the first match is taken.
                if(requestedClans[i].ClanName == playerClanInfo.ClanName)
                {
                    index = i;
                    break;
                }
            }
        }

        // Example: with 5 clans and the player at index 2, _clans gets length 4. Elements 0–1 are
        // copied first, then elements 3–4 go into slots 2–3 (count 4 − 2 = 2).
        if(index > -1) //found yourself in the list and remove you from it
        {
            _clans = new ClanInfo[requestedClans.Length - 1];

            Array.Copy(requestedClans, 0, _clans, 0, index);

            Array.Copy(requestedClans, index + 1, _clans, index, _clans.Length - index);
        }
        else //start updating list
        {
            _clans = new ClanInfo[requestedClans.Length];

            Array.Copy(requestedClans, _clans, requestedClans.Length);
        }

        System.Collections.IComparer clanMemberComparer = new ClanSizeComparer(true); //ordering by number of clan members

        // The order is whatever ClanSizeComparer defines; the sort runs on the copied array, not
        // on the service's array.
        Array.Sort(_clans, clanMemberComparer);

        // Called only after _clans is replaced and sorted, so readers see the new count and order.
        requestCompleted();
    }
}
