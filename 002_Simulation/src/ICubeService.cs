internal interface ICubeService
{
}
