internal interface avh
{
}
