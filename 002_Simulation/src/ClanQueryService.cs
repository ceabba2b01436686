internal interface ClanQueryService
{
	BrawlModel CreateState();

	BrawlModel CreateModel()
	{
		return CreateState();
	}

	BrawlModel __n9189bc6e73634d0ae9f7db60()
	{
		return CreateState();
	}
}
