using System;
using System.Collections;
using Mothership;
using Svelto.ServiceLayer;

internal sealed class ClanInviteModel : ClanSearchContext
{
	private readonly ServiceContainer _serviceFactory;

	private ClanViewMode _viewMode = ClanViewMode.NoClan;

	private string _clanName;

	private ResultEntry[] _invitations = new ResultEntry[0];

	private Action _onChanged;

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
		return 1;
	}

	public T ConvertKeyToType<T>(int index)
	{
		if (index != 0)
		{
			throw new ClanIndexException(index, GetType().Name);
		}
		object invited = HasInvitation();
		return invited is T ? (T)invited : default(T);
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		((IServiceRequestFactory)_serviceFactory).Create<IItemRequest>().SetAnswer(new ServiceAnswer<ResultEntry[]>(delegate(ResultEntry[] invitations)
		{
			_invitations = invitations;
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

	private bool HasInvitation()
	{
		if (_viewMode != ClanViewMode.AnotherClan)
		{
			return false;
		}
		foreach (ResultEntry invitation in _invitations)
		{
			if (string.Equals(invitation.Description, _clanName, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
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
