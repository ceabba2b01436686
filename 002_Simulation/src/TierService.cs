internal sealed class TierService
{
}
