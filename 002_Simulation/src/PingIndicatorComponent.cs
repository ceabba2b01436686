internal interface PingIndicatorComponent
{
}
