internal sealed class CountdownTimer4
{
}
