internal interface RadarComponent
{
}
