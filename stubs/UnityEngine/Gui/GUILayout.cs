// Stand-in for the Unity engine's GUILayout.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUILayout
    {
        private static readonly List<string> s_queuedClicks = new List<string>();
        private static int s_groupDepth;

        public static void QueueClick(string label)
        {
            s_queuedClicks.Add(label);
        }

        public static void ClearClicks()
        {
            s_queuedClicks.Clear();
        }

        private static bool TakeClick(string label)
        {
            if (!GUI.enabled)
            {
                return false;
            }
            int index = s_queuedClicks.IndexOf(label ?? "");
            if (index < 0)
            {
                return false;
            }
            s_queuedClicks.RemoveAt(index);
            return true;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(new GUIContent(text), GUIStyle.none, options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Label(new GUIContent(text), style, options);
        }

        public static void Label(GUIContent content, params GUILayoutOption[] options)
        {
            Label(content, GUIStyle.none, options);
        }

        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return Button(new GUIContent(text), GUIStyle.none, options);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return Button(new GUIContent(text), style, options);
        }

        public static bool Button(GUIContent content, params GUILayoutOption[] options)
        {
            return Button(content, GUIStyle.none, options);
        }

        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            return TakeClick(content != null ? content.text : "");
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            s_groupDepth++;
        }

        public static void EndHorizontal()
        {
            EndGroup();
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
            s_groupDepth++;
        }

        public static void EndVertical()
        {
            EndGroup();
        }

        private static void EndGroup()
        {
            if (s_groupDepth == 0)
            {
                throw new System.ArgumentException("EndLayoutGroup: BeginLayoutGroup must be called first.");
            }
            s_groupDepth--;
        }

        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption(GUILayoutOption.Type.fixedWidth, width);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption(GUILayoutOption.Type.fixedHeight, height);
        }
    }
}
