// The host's way of laying out a scene: root objects, children, components with the fields the inspector sets,
// NGUI buttons joined to a method, and prefabs kept under an inactive shelf and registered by name with Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneObjects
{
    static GameObject s_prefabs;

    public static readonly List<GameObject> Roots = new List<GameObject>();

    public static bool PrefabsRegistered
    {
        get { return s_prefabs != null; }
    }

    public static GameObject Root(string name)
    {
        var root = new GameObject(name);
        Roots.Add(root);
        return root;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    public static T Widget<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    // A child holding T, whose fields are set before it wakes, as a scene file sets them.
    public static T Add<T>(GameObject parent, Action<T> setFields = null) where T : Component
    {
        var child = new GameObject(typeof(T).Name);
        child.SetActive(false);
        child.transform.SetParent(parent.transform, false);
        T component = child.AddComponent<T>();
        if (setFields != null)
            setFields(component);
        child.SetActive(true);
        return component;
    }

    public static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick)
    {
        UIButton button = Widget<UIButton>(parent, name);
        button.onClick.Add(new EventDelegate(onClick));
        return button;
    }

    public static GameObject[] Children(GameObject parent, string name, int count)
    {
        var children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Child(parent, name + i);
        return children;
    }

    // A prefab never wakes: it lies under an inactive shelf that outlives scene loads, and what is built from it is a clone.
    public static GameObject Prefab(string name)
    {
        if (s_prefabs == null)
        {
            s_prefabs = new GameObject("Prefabs");
            s_prefabs.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(s_prefabs);
        }
        GameObject prefab = Child(s_prefabs, name);
        Resources.Register(name, prefab);
        return prefab;
    }
}
