internal sealed class SelectionService
{
}
