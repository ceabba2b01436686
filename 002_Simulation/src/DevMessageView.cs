using UnityEngine;

internal sealed class DevMessageView : MonoBehaviour
{
    public UILabel messageLabel;

    [Svelto.IoC.Inject]
    internal DevMessagePresenter Presenter { private get; set; }

    void Start()
    {
        Presenter.SetView(this);
    }

    public void SetMessage(string message)
    {
        messageLabel.text = message;
        gameObject.SetActive(true);
    }
}
