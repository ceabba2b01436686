internal interface IOverclockLevelPresenter
{
}
