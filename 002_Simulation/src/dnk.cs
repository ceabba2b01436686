internal interface dnk
{
}
