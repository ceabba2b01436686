internal interface IAntiCheatRequest
{
}
