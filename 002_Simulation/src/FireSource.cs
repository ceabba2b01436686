internal interface FireSource
{
}
