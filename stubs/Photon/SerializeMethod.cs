// Stand-in for the Photon client's SerializeMethod delegate.
namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);
}
