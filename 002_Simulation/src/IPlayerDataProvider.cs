internal interface IPlayerDataProvider
{
}
