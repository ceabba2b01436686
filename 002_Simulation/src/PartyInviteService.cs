internal sealed class PartyInviteService
{
}
