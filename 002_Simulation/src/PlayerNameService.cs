internal sealed class PlayerNameService
{
}
