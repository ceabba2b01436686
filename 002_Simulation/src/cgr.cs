internal interface cgr
{
}
