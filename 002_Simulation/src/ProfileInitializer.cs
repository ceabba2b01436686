internal sealed class ProfileInitializer
{
}
