internal struct PhotonResult
{
}
