using System;
using System.Collections;
using Svelto.ServiceLayer;

internal interface ClanSearchContext
{
	int GetPriority();

	T ConvertKeyToType<T>(int index);

	void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure);

	IEnumerator LoadHeadersRoutine();

	void Reset()
	{
	}
}
