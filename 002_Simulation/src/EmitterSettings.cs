internal interface EmitterSettings
{
}
