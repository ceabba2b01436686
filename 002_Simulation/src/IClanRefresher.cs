using System.Collections.Generic;
using Svelto.Ticker;

internal interface IClanRefresher : ITickable
{
	void SetEntries(List<RequestHandlerBase> list);

	void EnableRefresh();

	void DisableRefresh();

	void __ndc78e29ad5c38c08bc0ad47d(List<RequestHandlerBase> list)
	{
		SetEntries(list);
	}
}
