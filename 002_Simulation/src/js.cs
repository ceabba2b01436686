internal sealed class js
{
}
