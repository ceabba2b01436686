internal interface IOverclockLevelView
{
}
