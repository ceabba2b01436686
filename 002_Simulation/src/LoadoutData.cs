internal interface LoadoutData
{
}
