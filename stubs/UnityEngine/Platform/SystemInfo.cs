// Stand-in for the Unity engine's SystemInfo.
using System;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static GraphicsDeviceType graphicsDeviceType
        {
            get { return GraphicsDeviceType.Null; }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        public static int graphicsShaderLevel
        {
            get { return 0; }
        }
    }
}
