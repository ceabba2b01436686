internal interface bfx
{
}
