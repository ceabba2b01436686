// Stand-in for EasyAntiCheat's LoadProgressEventArgs.
using System;

namespace EasyAntiCheat.Client
{
    public class LoadProgressEventArgs : EventArgs
    {
        public LoadProgressEventArgs(float progress)
        {
            Progress = progress;
        }

        public float Progress { get; private set; }
    }
}
