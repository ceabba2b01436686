// Stand-in for the Unity engine's NetworkPlayer.
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public string externalIP
        {
            get { return "UNASSIGNED_SYSTEM_ADDRESS"; }
        }
    }
}
