internal sealed class akg
{
}
