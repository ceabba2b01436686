internal interface bxq
{
}
