internal sealed class BrawlService
{
}
