internal sealed class ctb
{
}
