internal interface bpg
{
}
