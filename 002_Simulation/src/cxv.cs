internal sealed class cxv
{
}
