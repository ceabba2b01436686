using UnityEngine;

internal sealed class PopUpView : MonoBehaviour
{
    public string popUpName;
}
