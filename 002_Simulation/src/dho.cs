internal sealed class dho : PlayerNode5
{
}
