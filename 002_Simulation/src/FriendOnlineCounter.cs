/*
 * Counts online friends from the friend-list service and exposes the count as a string.
 * LoadHeaders requests the list and recounts before calling onSuccess, and LoadHeadersRoutine
 * wraps it for a coroutine. CountOnline recounts from a list the caller supplies. Each recount
 * starts from zero, so the value reflects only the latest list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class FriendOnlineCounter : ClanSearchContext
{
	private int _onlineCount;
	private ServiceContainer _serviceFactory;

	public FriendOnlineCounter(ServiceContainer serviceFactory)
	{
		_serviceFactory = serviceFactory;
	}

	public int GetPriority()
	{
		return 1;
	}

	public T ConvertKeyToType<T>(int index)
	{
		// The index is ignored, and any T other than string yields default(T). Example: three
		// friends with two online give "2".
		T value = default(T);
		if (typeof(T) == typeof(string))
		{
			value = (T)Convert.ChangeType(_onlineCount.ToString(), typeof(T));
		}
		return value;
	}

	public IEnumerator LoadHeadersRoutine()
	{
		bool answered = false;

		LoadHeaders(() => answered = true, behaviour =>
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517034436) + GetType().Name);
			answered = true;
		});

		// The failure path also sets answered after logging, so the coroutine ends either way.
		while (!answered)
			yield return null;
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		FriendListRequest2 request = ((IServiceRequestFactory)_serviceFactory).Create<FriendListRequest2>();
		request.SetAnswer(new ServiceAnswer<FriendListHolder>(
			holder => CountAndNotify(holder.Friends, onSuccess),
			behaviour => onFailure(behaviour))).Execute();
	}

	private void CountAndNotify(IList<Friend> friends, Action onDone)
	{
		UpdateOnlineCount(friends);
		onDone();
	}

	public void CountOnline(IList<Friend> friends)
	{
		UpdateOnlineCount(friends);
	}

	private void UpdateOnlineCount(IList<Friend> friends)
	{
		_onlineCount = 0;
		for (int i = 0; i < friends.Count; i++)
		{
			if (friends[i].IsOnline)
				_onlineCount++;
		}
	}
}
