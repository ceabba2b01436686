// Stand-in for the Photon client's EventData.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;

        public Dictionary<byte, object> Parameters;

        public object this[byte key]
        {
            get
            {
                object value;
                if (Parameters != null && Parameters.TryGetValue(key, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                if (Parameters == null)
                {
                    Parameters = new Dictionary<byte, object>();
                }
                Parameters[key] = value;
            }
        }

        public override string ToString()
        {
            return "Event " + Code + ".";
        }
    }
}
