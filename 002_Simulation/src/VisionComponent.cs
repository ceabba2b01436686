internal interface VisionComponent
{
}
