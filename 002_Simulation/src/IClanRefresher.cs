using System.Collections.Generic;
using Svelto.Ticker;

internal interface IClanRefresher : ITickable
{
	void SetEntries(List<RequestHandlerBase> list);

	void EnableRefresh();

	void DisableRefresh();

	void __na24c91e5877a0aad72c8e0a7()
	{
		EnableRefresh();
	}

	void __n171b30f18c13e183d43574f6()
	{
		DisableRefresh();
	}

	void __ndc78e29ad5c38c08bc0ad47d(List<RequestHandlerBase> list)
	{
		SetEntries(list);
	}
}
