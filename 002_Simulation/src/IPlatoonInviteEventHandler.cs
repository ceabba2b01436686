internal interface IPlatoonInviteEventHandler : IPlatoonInviteListener
{
}
