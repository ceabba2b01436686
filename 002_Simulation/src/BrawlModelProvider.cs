internal interface BrawlModelProvider
{
	BrawlModel CreateHandler();

	BrawlModel CreateModel()
	{
		return CreateHandler();
	}
}
