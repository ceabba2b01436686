internal interface BrawlModelProvider
{
	BrawlModel CreateHandler();
}
