internal interface CameraData
{
}
