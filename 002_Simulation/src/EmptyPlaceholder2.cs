internal sealed class EmptyPlaceholder2
{
}
