internal sealed class fg
{
}
