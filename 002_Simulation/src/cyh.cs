internal interface cyh
{
}
