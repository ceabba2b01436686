internal interface IBattleDatabaseCommandSender
{
}
