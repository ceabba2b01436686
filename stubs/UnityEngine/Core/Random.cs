// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object s_Lock = new object();
        private static System.Random s_Random = new System.Random();

        private static float Next()
        {
            lock (s_Lock)
            {
                return (float)s_Random.NextDouble();
            }
        }

        public static float Range(float min, float max)
        {
            return min + Next() * (max - min);
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (s_Lock)
            {
                return s_Random.Next(min, max);
            }
        }
    }
}
