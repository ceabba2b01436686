internal interface ap
{
}
