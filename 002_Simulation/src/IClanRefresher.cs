using System.Collections.Generic;
using Svelto.Ticker;

internal interface IClanRefresher : ITickable
{
	void SetEntries(List<RequestHandlerBase> list);

	void EnableRefresh();

	void DisableRefresh();

}
