internal sealed class PartyService
{
}
