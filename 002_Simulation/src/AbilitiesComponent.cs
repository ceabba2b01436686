internal interface AbilitiesComponent
{
}
