internal sealed class EmptyPlaceholder
{
}
