internal interface bkq
{
}
