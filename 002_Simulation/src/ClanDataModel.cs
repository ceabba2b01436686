using System;
using System.Collections;
using Mothership;
using SocialServiceLayer;
using Svelto.ServiceLayer;

internal sealed class ClanDataModel : ClanSearchContext
{
	private readonly ServiceContainer _serviceFactory;

	private ClanViewMode _viewMode = ClanViewMode.NoClan;

	private string _clanName;

	private ClanInfo _clanInfo;

	public event Action yrr;

	public ClanDataModel(ServiceContainer serviceFactory, BrawlModel clanEvents)
	{
		_serviceFactory = serviceFactory;
		clanEvents.Subscribe<ClanAvatarUpdate, ClanInfo>(OnClanInfoChanged);
	}

	public void ysg(ClanViewMode viewMode, string clanName)
	{
		_viewMode = viewMode;
		_clanName = clanName;
	}

	public void ysm(bool forceReload)
	{
		if (forceReload)
		{
			_clanInfo = null;
		}
	}

	public int GetPriority()
	{
		return _clanInfo == null ? 0 : 4;
	}

	public T ConvertKeyToType<T>(int index)
	{
		if (_clanInfo == null || index < 0 || index > 3)
		{
			throw new ClanIndexException(index, GetType().Name);
		}
		if (typeof(T) == typeof(ClanType))
		{
			return (T)(object)_clanInfo.ClanType;
		}
		string value;
		switch (index)
		{
		case 0:
			value = _clanInfo.ClanName;
			break;
		case 1:
			value = _clanInfo.ClanDescription;
			break;
		case 2:
			value = ((int)_clanInfo.ClanType).ToString();
			break;
		default:
			value = _clanInfo.ClanSize.ToString();
			break;
		}
		return value is T ? (T)(object)value : default(T);
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		if (_viewMode == ClanViewMode.NoClan)
		{
			_clanInfo = null;
			onSuccess();
			return;
		}
		ServiceAnswer<ClanMemberSnapshot> answer = new ServiceAnswer<ClanMemberSnapshot>(delegate(ClanMemberSnapshot snapshot)
		{
			_clanInfo = snapshot.clanInfo;
			onSuccess();
		}, onFailure);
		if (_viewMode == ClanViewMode.YourClan)
		{
			((IServiceRequestFactory)_serviceFactory).Create<YourClanRequest>().SetAnswer(answer).Execute();
		}
		else
		{
			AnotherClanRequest request = ((IServiceRequestFactory)_serviceFactory).Create<AnotherClanRequest>();
			request.Inject(_clanName);
			request.SetAnswer(answer).Execute();
		}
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

	private void OnClanInfoChanged(ClanInfo clanInfo)
	{
		if (_viewMode == ClanViewMode.YourClan)
		{
			_clanInfo = clanInfo;
			if (yrr != null)
			{
				yrr();
			}
		}
	}
}
