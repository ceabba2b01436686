internal interface bcc
{
}
