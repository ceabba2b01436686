using System;
using System.Collections;
using System.Collections.Generic;
using Mothership;
using Robocraft.GUI;
using Svelto.ServiceLayer;

internal sealed class ClanInviteModel : ClanSearchContext
{
	private readonly ServiceContainer _serviceFactory;

	private ClanViewMode _viewMode = ClanViewMode.NoClan;

	private string _clanName;

	private ResultEntry[] _invitations = new ResultEntry[0];

	private Action _onChanged;

	private readonly List<ExpandeableListHeaderData> _headers = new List<ExpandeableListHeaderData>();

	public ClanInviteModel(ServiceContainer serviceFactory, BrawlModel clanEvents)
	{
		_serviceFactory = serviceFactory;
		clanEvents.Subscribe<IClanInviteListener, ResultEntry, ResultEntry[]>(OnInvitationsChanged);
	}

	public void aieb(Action onChanged)
	{
		_onChanged += onChanged;
	}

	public void aieh(ClanViewMode viewMode, string clanName)
	{
		_viewMode = viewMode;
		_clanName = clanName;
	}

	public int GetPriority()
	{
		return _headers.Count;
	}

	public T ConvertKeyToType<T>(int index)
	{
		if (index < 0 || index >= GetPriority())
		{
			throw new ClanIndexException(index, GetType().Name);
		}
		object header = _headers[index];
		return header is T ? (T)header : default(T);
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		((IServiceRequestFactory)_serviceFactory).Create<IItemRequest>().SetAnswer(new ServiceAnswer<ResultEntry[]>(delegate(ResultEntry[] invitations)
		{
			_invitations = invitations;
			_headers.Clear();
			onSuccess();
		}, onFailure)).Execute();
	}

	public IEnumerator LoadHeadersRoutine()
	{
		bool finished = false;
		LoadHeaders(delegate
		{
			finished = true;
		}, delegate(ServiceBehaviour behaviour)
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517034436) + GetType().Name);
			finished = true;
		});
		while (!finished)
		{
			yield return null;
		}
	}

	private void OnInvitationsChanged(ResultEntry invitation, ResultEntry[] invitations)
	{
		_invitations = invitations;
		if (_onChanged != null)
		{
			_onChanged();
		}
	}
}
