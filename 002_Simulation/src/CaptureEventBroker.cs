internal interface CaptureEventBroker
{
	BrawlModel CreateClient();
}
