internal interface BrawlModelProvider
{
	BrawlModel CreateHandler();

	BrawlModel GetModel()
	{
		return CreateHandler();
	}

	BrawlModel CreateModel()
	{
		return CreateHandler();
	}
}
