/*
 * Lazily creates one shared instance that owns a root GameObject for cube layout. The root is
 * looked up by a fixed name, rebuilt with a CubeLayoutAdjuster, and parented under the scene's
 * UnityContext when one exists.
 */
using Mothership;
using UnityEngine;

internal sealed class CubeLayoutRoot
{
    public static CubeLayoutRoot GetInstance()
    {
        if (CubeLayoutRoot.instance == null)
        {
            CubeLayoutRoot.instance = new CubeLayoutRoot();
        }
        return CubeLayoutRoot.instance;
    }

    public Transform GetRoot()
    {
        // Unity's null check also treats a destroyed object as null, so a root destroyed elsewhere
        // is rebuilt on the next call.
        if (this.rootObject == null)
        {
            this.rootObject = GameObject.Find(ObfuscatedStrings.GetString(1517092605));
            // Any object already carrying that name is destroyed before the new root is created,
            // so repeated setup replaces the old root rather than keeping it.
            if (this.rootObject != null)
            {
                global::UnityEngine.Object.Destroy(this.rootObject);
            }
            this.rootObject = new GameObject(ObfuscatedStrings.GetString(1517092605));
            this.rootObject.AddComponent<CubeLayoutAdjuster>();
            UnityContext unityContext = global::UnityEngine.Object.FindObjectOfType(typeof(UnityContext)) as UnityContext;
            if (unityContext != null)
            {
                this.rootObject.transform.parent = unityContext.transform;
            }
        }
        return this.rootObject.transform;
    }

    private GameObject rootObject;

    private static CubeLayoutRoot instance;
}
