/*
 * Shows a button that cycles through a list of labels, advancing one state per click and wrapping
 * back to the first.
 */
using UnityEngine;
namespace Ixverix.Engine
{
    public class TnToggleButton
    {
        GUIContent[] m_contents;
        int m_index = -1;

        public TnToggleButton()
        {

        }

        public void Init(string[] texts)
        {
            GUIContent[] contents = new GUIContent[texts.Length];
            for (int i = 0; i < contents.Length; ++i)
            {
                contents[i] = new GUIContent(texts[i]);
            }
            Init(contents);
        }

        public void Init(GUIContent[] contents)
        {
            this.m_contents = contents;
            this.m_index = 0;
        }

        /// <summary>
        /// Init must be given a non-empty array before Draw, because Draw indexes the current
        /// content directly.
        /// </summary>
        public bool Draw(params GUILayoutOption[] options)
        {
            GUIContent content = m_contents[m_index];
            if (GUILayout.Button(content, options))
            {
                // With three states, a click at index 2 gives 3 % 3 = 0, back to the first label.
                m_index++;
                m_index %= m_contents.Length;

                return true;
            }

            return false;
        }

        #region properties
        public int StateIndex
        {
            get { return m_index; }
            // The setter does no range check; Draw expects a value from 0 to StateCount - 1.
            set { m_index = value; }
        }

        public int StateCount
        {
            get
            {
                if (m_contents == null)
                {
                    return 0;
                }
                else
                {
                    return m_contents.Length;
                }
            }
        }
        #endregion
    }
}
