using UnityEngine;

internal interface LoadingDisplay
{
    void egi(GameObject loadingScreen);
}
