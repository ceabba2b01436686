internal sealed class gm
{
}
