internal interface IListenerFactory
{
	BrawlModel Create();
}
