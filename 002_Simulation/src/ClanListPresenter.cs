internal sealed class ClanListPresenter
{
}
