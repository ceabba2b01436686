/*
 * Resolves types to services or component views, the latter with a fallback GameObject, and finds
 * objects by name under a root.
 */
using System;
using UnityEngine;

internal interface IResourceLocator
{
    ServiceHandle Resolve(Type type);
    IComponentView ResolveWithDefault(Type type,
        GameObject defaultObject);
    GameObject FindObject(String name, GameObject root);
    GameObject FindChildObject(String name, GameObject root);
}
