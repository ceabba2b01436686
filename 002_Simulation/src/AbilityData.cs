internal interface AbilityData
{
}
