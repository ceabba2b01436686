internal interface byz
{
}
