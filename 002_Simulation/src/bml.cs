internal interface bml
{
}
