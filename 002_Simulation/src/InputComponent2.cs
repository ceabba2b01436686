using UnityEngine;

internal interface InputComponent2
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
    string GetName();
}
