internal interface AppearanceComponent
{
}
