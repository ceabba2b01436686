internal interface SensorsComponent
{
}
