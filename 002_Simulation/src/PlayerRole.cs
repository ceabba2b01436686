internal enum PlayerRole
{
}
