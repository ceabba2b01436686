internal enum cps
{
}
