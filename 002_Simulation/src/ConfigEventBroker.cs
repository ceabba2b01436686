internal interface ConfigEventBroker
{
}
