// Stand-in for the Photon client's OperationResponse.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationResponse
    {
        public byte OperationCode;

        public short ReturnCode;

        public string DebugMessage;

        public Dictionary<byte, object> Parameters;

        public object this[byte parameterCode]
        {
            get
            {
                object value;
                if (Parameters != null && Parameters.TryGetValue(parameterCode, out value))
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
                Parameters[parameterCode] = value;
            }
        }

        public override string ToString()
        {
            return "OperationResponse " + OperationCode + ": ReturnCode: " + ReturnCode + ".";
        }
    }
}
