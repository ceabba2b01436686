/*
 * Finds a GameObject's topmost ancestor and builds its slash-separated path in the scene
 * hierarchy, returning null or an empty string for null input.
 */
using UnityEngine;

namespace Ixverix.Engine
{
    public class TnTransformUtil
    {
        /// <summary>
        /// 获取游戏对象的Root对象。
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public static GameObject Root(GameObject go)
        {
            if (null == go)
            {
                return null;
            }

            // transform.root is the object itself when it has no parent.
            GameObject gameObject = go.transform.root.gameObject;
            return gameObject;
        }

        /// <summary>
        /// 获取游戏对象在场景中的真实路径。
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string GetHierarchyFullPath(Transform t)
        {
            if (null == t)
            {
                return "";
            }

            // Recurses up to the root and prepends each ancestor, so an object named Child under
            // one named Root yields /Root/Child, and a root object yields /Root.
            string parentName = (null == t.parent) ?
                    "/" + t.name // 游戏对象是根结点
                    : GetHierarchyFullPath(t.parent) // 游戏对象不是根结点
                    + "/" + t.name;
            return parentName;
        }

        /// <summary>
        /// 获取游戏对象在场景中的真实路径。
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public static string GetHierarchyFullPath(GameObject go)
        {
            if (null == go)
            {
                return "";
            }

            return GetHierarchyFullPath(go.transform);
        }
    }
}
