// Stand-in for the Photon client's DeserializeMethod delegate.
namespace ExitGames.Client.Photon
{
    public delegate object DeserializeMethod(byte[] serializedCustomObject);
}
