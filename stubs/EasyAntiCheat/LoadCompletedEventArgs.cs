// Stand-in for EasyAntiCheat's LoadCompletedEventArgs.
using System;

namespace EasyAntiCheat.Client
{
    public class LoadCompletedEventArgs : EventArgs
    {
        public LoadCompletedEventArgs(LoadResult status, string message)
        {
            Status = status;
            Message = message;
        }

        public LoadResult Status { get; private set; }

        public string Message { get; private set; }
    }
}
