internal sealed class btb : brv
{
}
