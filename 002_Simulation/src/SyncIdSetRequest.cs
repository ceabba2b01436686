/*
 * Replaces the contents of UiResourceCache.LoadedIds with the injected set, so Inject must precede
 * Execute.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class SyncIdSetRequest : IServiceRequest, IServiceRequest<HashSet<uint>>, cct
{
	private HashSet<uint> ids;

	public SyncIdSetRequest()
	{
	}

	public void Inject(HashSet<uint> a)
	{
		this.ids = a;
	}

	public void Execute()
	{
		UiResourceCache.LoadedIds.Clear();
		UiResourceCache.LoadedIds.UnionWith(this.ids);
	}
}
