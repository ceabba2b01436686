// Stand-in for EasyAntiCheat's StateChangedEventArgs.
using System;

namespace EasyAntiCheat.Client
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(StateChangeType type, string message)
        {
            Type = type;
            Message = message;
        }

        public StateChangeType Type { get; private set; }

        public string Message { get; private set; }
    }
}
