internal interface ThresholdProvider
{
}
