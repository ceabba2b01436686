/*
 * Holds a pair of colors per theme entry, plus a registry that looks entries up by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixverix.Engine
{
    /// <summary>
    /// 编辑器主题色Model。
    /// 
    /// 本类处理必要的颜色信息。
    /// </summary>
    public class TnThemeColor
    {
        /// <summary>
        /// 免费版颜色
        /// </summary>
        public Color freeColor = Color.white;

        /// <summary>
        /// 专业版颜色
        /// </summary>
        public Color proColor = Color.white;

        /// <summary>
        /// Static, so switching it changes the color property of every TnThemeColor at once.
        /// </summary>
        public static bool useProColor = true;

        #region properties
        public Color color
        {
            get
            {
                return useProColor ? proColor : freeColor;
            }
        }




        #endregion
    }

    public class TnThemeColorMgr
    {
        private Dictionary<string, TnThemeColor> m_themeColors = new Dictionary<string, TnThemeColor>();

        public void Add(string name, TnThemeColor themeColor)
        {
            // The indexer overwrites an existing entry of the same name instead of throwing as
            // Dictionary.Add would.
            m_themeColors[name] = themeColor;
        }

        public TnThemeColor Get(string name)
        {
            TnThemeColor themeColor = null;
            // Leaves themeColor null when the name is absent, so callers get null rather than an
            // exception; a null name still throws.
            m_themeColors.TryGetValue(name, out themeColor);
            return themeColor;
        }

        public void Clear()
        {
            m_themeColors.Clear();
        }

        public int Count
        {
            get { return m_themeColors.Count; }
        }
    }

}
