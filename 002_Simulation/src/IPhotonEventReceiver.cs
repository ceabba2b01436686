internal interface IPhotonEventReceiver : IAvatarListener
{
}
