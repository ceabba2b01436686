internal interface cmz : IClanInviteListener
{
}
