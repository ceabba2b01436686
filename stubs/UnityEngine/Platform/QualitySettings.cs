// Stand-in for the Unity engine's QualitySettings.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        private static readonly string[] s_names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int s_level = 3;

        public static string[] names
        {
            get { return (string[])s_names.Clone(); }
        }

        public static int GetQualityLevel()
        {
            return s_level;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index < 0 || index >= s_names.Length)
            {
                return;
            }
            s_level = index;
        }
    }
}
