internal interface cmf
{
}
