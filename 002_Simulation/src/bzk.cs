internal interface bzk
{
}
