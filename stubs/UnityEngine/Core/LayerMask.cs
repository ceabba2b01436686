// Stand-in for the Unity engine's LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] s_LayerNames = CreateLayerNames();

        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        private static string[] CreateLayerNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            lock (s_LayerNames)
            {
                for (int i = 0; i < s_LayerNames.Length; i++)
                {
                    if (s_LayerNames[i] == layerName)
                    {
                        return i;
                    }
                }
                for (int i = 8; i < s_LayerNames.Length; i++)
                {
                    if (s_LayerNames[i] == null)
                    {
                        s_LayerNames[i] = layerName;
                        return i;
                    }
                }
            }
            return -1;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
