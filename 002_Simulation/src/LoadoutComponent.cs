internal interface LoadoutComponent
{
}
