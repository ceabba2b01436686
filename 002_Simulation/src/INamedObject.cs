/*
 * Pairs a getter for a first GameObject with a getter for a string name.
 */
using UnityEngine;

interface INamedObject
{
    GameObject GetFirstObject();
    string GetName();
}
