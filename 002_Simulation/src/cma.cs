internal interface cma
{
}
