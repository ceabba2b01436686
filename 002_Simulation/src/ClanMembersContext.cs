using System;
using System.Collections;
using Svelto.ServiceLayer;

internal sealed class ClanMembersContext : ClanSearchContext
{
	private readonly ServiceContainer _serviceFactory;

	private ClanMemberEntry[] _members = new ClanMemberEntry[0];

	public ClanMembersContext(ServiceContainer serviceFactory)
	{
		_serviceFactory = serviceFactory;
	}

	public void SetMembers(ClanMemberEntry[] members)
	{
		_members = members ?? new ClanMemberEntry[0];
	}

	public int GetPriority()
	{
		return _members.Length;
	}

	public T ConvertKeyToType<T>(int index)
	{
		if (index < 0 || index >= _members.Length)
		{
			throw new ClanIndexException(index, GetType().Name);
		}
		object value = _members[index];
		if (typeof(T) == typeof(string))
		{
			value = _members[index].Name;
		}
		return value is T ? (T)value : default(T);
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		((IServiceRequestFactory)_serviceFactory).Create<YourClanRequest>().SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(delegate(ClanMemberSnapshot snapshot)
		{
			SetMembers(snapshot.members);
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
}
