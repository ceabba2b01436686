internal interface ITopBar
{
}
