using UnityEngine;

internal sealed class DevMessageView : MonoBehaviour
{
    public UILabel messageLabel;

    public void SetMessage(string message)
    {
        messageLabel.text = message;
        gameObject.SetActive(true);
    }
}
