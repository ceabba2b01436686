internal sealed class ClanMemberListBuilder
{
}
