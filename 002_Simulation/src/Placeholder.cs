internal sealed class Placeholder
{
}
