internal interface IListenerFactory
{
	BrawlModel Create();

	BrawlModel __n9189bc6e73634d0ae9f7db60()
	{
		return Create();
	}
}
