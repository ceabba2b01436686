// Stand-in for the Unity engine's HostData.
namespace UnityEngine
{
    public sealed class HostData
    {
        public string gameType { get; set; } = "";

        public string gameName { get; set; } = "";

        public string[] ip { get; set; } = new string[0];

        public int port { get; set; }

        public int connectedPlayers { get; set; }

        public int playerLimit { get; set; }
    }
}
