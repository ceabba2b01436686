internal interface IPlayerStateListener
{
}
