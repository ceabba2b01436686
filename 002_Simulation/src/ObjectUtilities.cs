/*
 * Static helpers for Unity scene objects, strings and geometry. Most walk a Transform hierarchy,
 * either down through children or up through parents, and return null when nothing matches. Others
 * format numbers and URLs, compute a point-to-segment offset, and extend List and FasterList with
 * swap-removal and in-place shuffling. IsOnGround combines the target registry, the player roster
 * and physics raycasts to decide whether a target is grounded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal static partial class ObjectUtilities
{
    static public void SetLayerRecursively(Transform root, int layer)
    {
        if (root == null) return;

        // GetComponentsInChildren includes root itself and, with true, inactive children, so the
        // whole subtree gets the layer.
        var allChildren = root.GetComponentsInChildren<Transform>(true);
        for (var i = 0; i < allChildren.Length; i++)
        {
            allChildren[i].gameObject.layer = layer;
        }
    }

    public static GameObject FindChild(GameObject child, string parentName)
    {
        return FindChild(child, parentName, false);
    }

    public static GameObject FindChild(GameObject child, string parentName, bool includeInactive)
    {
        if (child == null) return null;

        // The search includes child itself and returns the first object with a matching name;
        // inactive objects are skipped unless includeInactive is true.
        var allChildren = child.GetComponentsInChildren<Transform>(includeInactive);
        for (var i = 0; i < allChildren.Length; i++)
        {
            if (allChildren[i].name == parentName)
            {
                return allChildren[i].gameObject;
            }
        }
        return null;
    }

    static public T[] GetComponentsInHierarchy<T>(GameObject go) where T : Component
    {
        List<T> list = new List<T>();
        GetComponentsInHierarchy(go, ref list);
        return list.ToArray();
    }

    static public void GetComponentsInHierarchy<T>(GameObject go, ref List<T> list) where T : Component
    {
        if (go == null) return;

        // Recursion visits every child, active or not, and adds each object's components before
        // those of its children.
        list.AddRange(go.GetComponents<T>());
        Transform trans = go.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            GetComponentsInHierarchy(trans.GetChild(i).gameObject, ref list);
        }
    }

    static public T FindComponentInParents<T>(Transform trans) where T : Component
    {
        if (trans == null) return null;
        // The search starts at trans itself and climbs one parent per call until it finds a
        // component or passes the top.
        T comp = trans.GetComponent<T>();
        if (comp == null)
        {
            return FindComponentInParents<T>(trans.parent);
        }
        return comp;
    }

    public static string GetBaseUrl()
    {
        string url = Application.absoluteURL;
        Utility.Console.Log(ObfuscatedStrings.GetString(1517084542) + url);
        // The absolute URL is replaced by a fixed URL when it contains a marker string, is empty,
        // or the app is not running as a web player.
        if (url.Contains(ObfuscatedStrings.GetString(1517084525)) || url == string.Empty || Application.isWebPlayer == false)
        {
            url = ObfuscatedStrings.GetString(1517084515);
        }

        string baseUrl = TrimToDirectory(url);
        Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517084482) + baseUrl);
        return baseUrl;
    }

    static public string FormatCompactNumber(float value)
    {
        string text;

        // Values below 10000 are formatted directly. Up to a million they are floored to
        // thousands, so 25600 formats 25; beyond that they are floored to millions, so 3400000
        // formats 3.
        if ((value < 10000f))
        {
            text = System.String.Format(ObfuscatedStrings.GetString(1517084470), value);
        }
        else if (value < 1000000f)
        {
            float se = (Mathf.Floor(value / 1000f));
            text = System.String.Format(ObfuscatedStrings.GetString(1517084459), se);
        }
        else
        {
            float se = (Mathf.Floor(value / 1000000f));
            text = System.String.Format(ObfuscatedStrings.GetString(1517084441), se);
        }
        return text;
    }

    static public string TrimToDirectory(string path)
    {
        // new Uri throws on a relative or malformed path.
        Uri url = new Uri(path);
        // Rebuilding the URL from scheme, authority and AbsolutePath drops any query or fragment.
        string dataFolderUrl = url.Scheme + ObfuscatedStrings.GetString(1517084431) + url.Authority + url.AbsolutePath;

        // Everything after the last separator is cut. If the separator is absent, LastIndexOf
        // gives -1, lastIndex becomes 0 and the result is empty.
        int lastIndex = dataFolderUrl.LastIndexOf(ObfuscatedStrings.GetString(1517073795)) + 1;
        dataFolderUrl = dataFolderUrl.Remove(lastIndex, dataFolderUrl.Length - lastIndex);
        return dataFolderUrl;
    }

    public static Vector3 GetOffsetToSegment(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
    {
        Vector3 lineDirection = lineEnd - lineStart;
        float square = Vector3.SqrMagnitude(lineDirection);
        // A zero-length segment is treated as the single point lineStart.
        if (square == 0.0f)
            return lineStart - point;

        // t is the projection parameter, and results outside 0 to 1 are clamped to an end. With
        // start (0,0,0), end (10,0,0) and point (4,3,0), t is 0.4 and the offset is (0,-3,0).
        float t = Vector3.Dot(point - lineStart, lineDirection) / square;
        if (t < 0.0f)
            return lineStart - point;
        if (t > 1.0f)
            return lineEnd - point;

        Vector3 projection = lineStart + t * lineDirection;
        return projection - point;
    }

    // find 'root' / greatparent of passed gameobject
    public static GameObject GetRootObject(Transform t)
    {
        // t must not be null; the loop climbs to the topmost transform.
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t.gameObject;
    }

    // searches upward starting at 1 level deep (goes up but up can't contain this one)
    public static GameObject FindParentRigidbodyObject(Transform t)
    {
        // Starting at the parent means a Rigidbody on t itself is ignored, unlike in
        // FindParentRigidbody.
        t = t.parent;
        while (t != null)
        {
            if (t.GetComponent<Rigidbody>() != null)
            {
                return t.gameObject;
            }
            t = t.parent;
        }
        return null;
    }

    public static Rigidbody FindParentRigidbody(Transform t)
    {
        // Unlike FindParentRigidbodyObject, t itself is checked first.
        while (t != null)
        {
            Rigidbody rb = t.GetComponent<Rigidbody>();
            if (rb != null)
            {
                return rb;
            }
            t = t.parent;
        }
        return null;
    }

    public static Transform FindParentCubeTransform(Transform t)
    {
        // FindParentCube does the same climb but returns the CubeInstance instead of its
        // transform.
        CubeInstance ci = null;
        while (t != null)
        {
            ci = t.GetComponent<CubeInstance>();
            if (ci != null)
            {
                return ci.transform;
            }
            t = t.parent;
        }
        return null;
    }

    public static CubeInstance FindParentCube(Transform t)
    {
        CubeInstance ci = null;
        while (t != null)
        {
            ci = t.GetComponent<CubeInstance>();
            if (ci != null)
            {
                return ci;
            }
            t = t.parent;
        }
        return null;
    }

    /// <summary>
    /// The main point of this function is to avoid allocation and fragmentation.
    /// </summary>
    public static void RemoveAtUnordered<T>(this List<T> elements, int indexToRemove)
    {
        // Moving the last element into the removed slot makes removal constant-time but changes
        // element order; the list must not be empty and the index must be valid.
        var lastItemIndex = elements.Count - 1;
        elements[indexToRemove] = elements[lastItemIndex];
        elements.RemoveAt(lastItemIndex);
    }

    static public void Shuffle<T>(this FasterList<T> ts)
    {
        var count = ts.Count;
        var last = count - 1;
        for (var i = last; i >= 1; --i)
        {
            // Random.Range with ints excludes its upper bound, so i + 1 lets an element stay in
            // place; this is a Fisher-Yates shuffle, and lists of zero or one element are
            // unchanged.
            var r = UnityEngine.Random.Range(0, i + 1);
            var tmp = ts[r];
            ts[r] = ts[i];
            ts[i] = tmp;
        }
    }

    public static string NormalizeUtf8(string text)
    {
        Encoding utf8 = Encoding.UTF8;

        // Round-tripping through UTF-8 replaces characters it cannot encode, such as unpaired
        // surrogates, with the replacement character.
        byte[] utfBytes = utf8.GetBytes(text);
        String returnVal = utf8.GetString(utfBytes);
        return returnVal;
    }

    static public Texture2D CreateBlankTexture()
    {
        // No mip chain is created, and the pixel contents are not set here.
        return new Texture2D(216, 116, TextureFormat.RGB24, false);
    }

    static public bool IsOnGround(Rigidbody targetRigidbody, TargetType targetType, float distanceToGround, TargetRegistry targetRegistry, PlayerRosterBuilder playerRoster)
    {
        // Non-player targets always count as grounded, and so do players missing from the roster.
        if (targetType != TargetType.Player)
        {
            return true;
        }

        bool fallback;
        Transform ttransform = targetRigidbody.transform;
        GameObject rootObject = GetRootObject(ttransform);

        int targetId = targetRegistry.GetId(targetType, rootObject);
        MachineState machine = playerRoster.GetPlayer(targetId);
        if (machine == null)
        {
            return true;
        }
        Vector3 machineSize = machine.Cooldown.BoundsSize;
        // The ray reaches distanceToGround past half the machine's bounds height; for example, 0.5
        // with a height of 2 casts 1.5.
        float dist = distanceToGround + machineSize.y * .5f;
        fallback = Physics.Raycast(targetRigidbody.worldCenterOfMass, Vector3.down, dist, LayerMasks.BlockArmorMask);
        if (!fallback)
        {
            // If nothing is hit straight down, a second ray along the body's own down axis handles
            // a tilted machine.
            fallback = Physics.Raycast(targetRigidbody.worldCenterOfMass, -ttransform.up, dist, LayerMasks.BlockArmorMask);
        }

        return fallback;
    }
}
