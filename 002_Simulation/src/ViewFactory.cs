internal sealed class ViewFactory
{
}
