internal sealed class BattleDatabaseCommandOnlineSender : IBattleDatabaseCommandSender
{
}
