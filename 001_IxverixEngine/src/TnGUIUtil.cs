/*
 * Draws IMGUI labels and buttons in a chosen color without leaking that color into later controls.
 * Each call saves the current GUI color setting, sets the new one, draws with GUILayout, restores
 * the saved value and returns the button's click result. It also builds solid-color textures. The
 * drawing methods use GUILayout and so belong inside an OnGUI pass.
 */
using UnityEngine;

namespace Ixverix.Engine
{
    public class TnGUIUtil
    {
        /// <summary>
        /// GUI.color tints the whole label, and the previous value is restored right after drawing.
        /// </summary>
        public static void Label(Color color, string text, 
            GUIStyle style, params GUILayoutOption[] options)
        {
            Color previousColor = SetColorForLabel(color);
            DrawLabel(text, style, options);
            SetColorForLabel(previousColor);
        }

        public static void Label(Color color, string text, params GUILayoutOption[] options)
        {
            Label(color, text, null, options);
        }

        private static void DrawLabel(string text, GUIStyle style,
            params GUILayoutOption[] options)
        {
            // A null style selects the GUILayout overload that uses the skin's default style.
            if (style == null)
            {
                GUILayout.Label(text, options);
            }
            else
            {
                GUILayout.Label(text, style, options);
            }
        }

        private static Color SetColorForLabel(Color color)
        {
            Color previousColor = GUI.color;
            GUI.color = color;
            return previousColor;
        }

        public static bool Button(Color color, ButtonColorMode mode, string text, 
            GUIStyle style, params GUILayoutOption[] options)
        {
            Color previousColor = SetColorForButton(color, mode);
            bool ret = DrawButton(text, style, options);
            SetColorForButton(previousColor, mode);
            return ret;
        }

        public static bool Button(Color color, ButtonColorMode mode, string text,
            params GUILayoutOption[] options)
        {
            return Button(color, mode, text, null, options);
        }

        /// <summary>
        /// Text and background are separate GUI properties, so setting and restoring them in this
        /// order leaves both as they were.
        /// </summary>
        public static bool Button(Color textColor, Color bgColor, string text, 
            GUIStyle style, params GUILayoutOption[] options)
        {
            Color previousTextColor = SetColorForButton(textColor, ButtonColorMode.Text);
            Color previousBgColor = SetColorForButton(bgColor, ButtonColorMode.Background);

            bool ret = DrawButton(text, style, options);

            SetColorForButton(previousTextColor, ButtonColorMode.Text);
            SetColorForButton(previousBgColor, ButtonColorMode.Background);

            return ret;
        }

        public static bool Button(Color textColor, Color bgColor, string text, 
            params GUILayoutOption[] options)
        {
            return Button(textColor, bgColor, text, null, options);
        }

        private static bool DrawButton(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            bool isCliked = false;
            if (style == null)
            {
                isCliked = GUILayout.Button(text, options);
            }
            else
            {
                isCliked = GUILayout.Button(text, style, options);
            }
            return isCliked;
        }

        /// <summary>
        /// Text maps to GUI.contentColor, Background to GUI.backgroundColor, and any other mode,
        /// including All, to GUI.color, which tints both. Returns the value it replaced so the
        /// caller can put it back.
        /// </summary>
        private static Color SetColorForButton(Color color, ButtonColorMode mode)
        {
            Color previousColor;
            if (mode == ButtonColorMode.Text)
            {
                previousColor = GUI.contentColor;
                GUI.contentColor = color;
            }
            else if (mode == ButtonColorMode.Background)
            {
                previousColor = GUI.backgroundColor;
                GUI.backgroundColor = color;
            }
            else
            {
                previousColor = GUI.color;
                GUI.color = color;
            }
            return previousColor;
        }

        /// <summary>
        /// Fills a width by height texture with one color. For 4 by 2 the array holds 8 entries,
        /// matching the pixel count SetPixels expects, and Apply uploads the pixels so the texture
        /// can be drawn.
        /// </summary>
        public static Texture2D CreateTexture(int width, int height, Color c)
        {

            Texture2D tx = new Texture2D(width, height);

            int count = width * height;
            Color[] col = new Color[count];

            for (int i = 0; i < count; i++)
            {
                col[i] = c;
            }

            tx.SetPixels(col);
            tx.Apply();

            return tx;
        }

    }
}
