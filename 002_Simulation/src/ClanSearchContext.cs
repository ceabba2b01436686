using System;
using System.Collections;
using Svelto.ServiceLayer;

internal interface ClanSearchContext
{
	int GetPriority();

	T ConvertKeyToType<T>(int index);

	void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure);

	IEnumerator LoadHeadersRoutine();

	int GetCount()
	{
		return GetPriority();
	}

	T GetData<T>(int index)
	{
		return ConvertKeyToType<T>(index);
	}

	IEnumerator LoadData()
	{
		return LoadHeadersRoutine();
	}

	void Reset()
	{
	}
}
