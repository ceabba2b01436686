internal interface HealthData
{
}
