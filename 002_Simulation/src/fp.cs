internal interface fp
{
}
