internal interface ClanQueryService
{
	BrawlModel CreateState();
}
